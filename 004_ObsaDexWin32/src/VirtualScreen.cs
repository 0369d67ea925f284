using System.Windows;

namespace ObsaDex.Win32
{
	public static class VirtualScreen
	{
		public static double Left => SystemParameters.VirtualScreenLeft;

		public static double Top => SystemParameters.VirtualScreenTop;

		public static double Width => SystemParameters.VirtualScreenWidth;

		public static double Height => SystemParameters.VirtualScreenHeight;

		public static Rect Rect => new Rect(Left, Top, Width, Height);
	}
}
