using System.Windows;

namespace ObsaDex.Win32
{
	public static class MouseUtils
	{
		public static Point GetMousePosition()
		{
			// GetCursorPos's return value is ignored, so on failure this yields (0,0) from the
			// zero-initialised POINT.
			var p = new POINT();
			User32.GetCursorPos(ref p);
			return new Point(p.x, p.y);
		}

		public static void SetMousePosition(int x, int y)
		{
			User32.SetCursorPos(x, y);
		}

		public static void SetMousePosition(Point pt)
		{
			// Casting truncates toward zero, so 10.9 becomes 10 and -0.5 becomes 0.
			User32.SetCursorPos((int)pt.X, (int)pt.Y);
		}
	}
}
