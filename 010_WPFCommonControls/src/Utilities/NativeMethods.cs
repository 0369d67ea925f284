using System;
using System.Runtime.InteropServices;

namespace WPFCommonControls.Utilities
{
	internal static class NativeMethods
	{
		public enum DwmNcRenderingPolicy
		{
			Enabled = 2
		}

		public enum DwmWindowAttribute
		{
			NCRenderingPolicy = 2
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct Margins
		{
			public int Left;
			public int Right;
			public int Top;
			public int Bottom;

			public Margins(int left, int right, int top, int bottom)
			{
				Left = left;
				Right = right;
				Top = top;
				Bottom = bottom;
			}
		}

		[DllImport("dwmapi.dll")]
		public static extern int DwmSetWindowAttribute(IntPtr hwnd, DwmWindowAttribute attribute, ref int value, int size);

		[DllImport("dwmapi.dll")]
		public static extern int DwmExtendFrameIntoClientArea(IntPtr hwnd, ref Margins margins);
	}
}
