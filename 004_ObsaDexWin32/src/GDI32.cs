using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Win32
{
	public static class GDI32
	{
		public enum DeviceCap
		{
			LOGPIXELSX = 88,
			LOGPIXELSY = 90
		}

		public enum BMIColorFormat : uint
		{
			DIB_RGB_COLORS = 0
		}

		[Flags]
		public enum RasterOp : uint
		{
			SRCCOPY = 0x00CC0020,
			CAPTUREBLT = 0x40000000
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct BITMAPINFO
		{
			public int biSize;
			public int biWidth;
			public int biHeight;
			public short biPlanes;
			public short biBitCount;
			public int biCompression;
			public int biSizeImage;
			public int biXPelsPerMeter;
			public int biYPelsPerMeter;
			public int biClrUsed;
			public int biClrImportant;
			public int bmiColors;
		}

		[DllImport("gdi32.dll")]
		public static extern int GetDeviceCaps(IntPtr hdc, DeviceCap nIndex);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateDIBSection(IntPtr hdc, ref BITMAPINFO pbmi, BMIColorFormat usage, ref IntPtr ppvBits, IntPtr hSection, uint offset);

		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr h);

		[DllImport("gdi32.dll")]
		public static extern bool BitBlt(IntPtr hdc, int x, int y, int cx, int cy, IntPtr hdcSrc, int x1, int y1, RasterOp rop);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern uint GetPixel(IntPtr hdc, int x, int y);
	}
}
