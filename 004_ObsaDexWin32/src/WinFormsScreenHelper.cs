using System.Drawing;

namespace ObsaDex.WinForms
{
	public static class ScreenHelper
	{
		/// <summary>Pixel bounds of the screen that holds the given pixel point.</summary>
		public static Rectangle ScreenBoundsFromPoint(System.Windows.Point pointInPixels)
		{
			return System.Windows.Forms.Screen.FromPoint(new Point((int)pointInPixels.X, (int)pointInPixels.Y)).Bounds;
		}
	}
}
