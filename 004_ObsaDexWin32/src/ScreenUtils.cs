using System;
using System.Windows;
using System.Windows.Media;

namespace ObsaDex.Win32
{
	public static class ScreenUtils
	{
		public static Color GetPixelColor(int x, int y)
		{
			IntPtr hDC = User32.GetDC(IntPtr.Zero);
			var pixel = GDI32.GetPixel(hDC, x, y);
			User32.ReleaseDC(IntPtr.Zero, hDC);
			// GetPixel returns COLORREF, laid out as 0x00BBGGRR, so red is the low byte.
			byte r = (byte)(pixel & 0x000000FF);
			byte g = (byte)((pixel & 0x0000FF00) >> 8);
			byte b = (byte)((pixel & 0x00FF0000) >> 16);
			// Alpha is not used
			return Color.FromArgb(0xFF, r, g, b);
		}
	}
}
