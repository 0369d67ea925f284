using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ObsaDex.Win32
{
	public class ScreenCapturing : IScreenCapturing
	{
		public BitmapSource GetDesktopBitmapSource(bool includeCursor = false)
		{
			// VirtualScreen is in points, so the capture rectangle is scaled to pixels using the
			// primary monitor's scale.
			var captureRect = GetDesktopRect();

			var sourceRect = new Int32Rect(0, 0, captureRect.Width, captureRect.Height);

			IntPtr captureBitmapPtr = CaptureArea(captureRect, includeCursor);
			// The HBITMAP is deleted only after both conversions, because the source is built from
			// it.
			var capturedSource = Imaging.CreateBitmapSourceFromHBitmap(captureBitmapPtr, IntPtr.Zero, sourceRect, BitmapSizeOptions.FromEmptyOptions());

			var rgbSource = new FormatConvertedBitmap(capturedSource, PixelFormats.Rgb24, null, 1.0);
			GDI32.DeleteObject(captureBitmapPtr);
			return rgbSource;
		}

		public System.Drawing.Bitmap GetDesktopBitmap(bool includeCursor = false)
		{
			var captureRect = GetDesktopRect();
			IntPtr captureBitmapPtr = CaptureArea(captureRect, includeCursor);
			var captureDrawingBitmap = System.Drawing.Image.FromHbitmap(captureBitmapPtr, IntPtr.Zero);
			GDI32.DeleteObject(captureBitmapPtr);
			return captureDrawingBitmap;
		}

		private System.Drawing.Rectangle GetDesktopRect()
		{
			// The casts truncate, so fractional scaled edges lose up to one pixel.
			return new System.Drawing.Rectangle((int)ScaleUI.ConvertPointToPixelX(VirtualScreen.Left), (int)ScaleUI.ConvertPointToPixelY(VirtualScreen.Top), (int)ScaleUI.ConvertPointToPixelX(VirtualScreen.Width), (int)ScaleUI.ConvertPointToPixelY(VirtualScreen.Height));
		}

		/// <summary>
		/// Allocate HBitmap with the contents of the Area to be captured
		/// Caller must call GDI32.DeleteObject( (IntPtr)holder ); where holder will be the return value
		/// </summary>
		private IntPtr CaptureArea(System.Drawing.Rectangle captureRect, bool includeCursor)
		{
			int captureWidth = captureRect.Width;
			int captureHeight = captureRect.Height;

			IntPtr compatibleWindowDC = User32.GetDC(IntPtr.Zero);

			IntPtr compatibleMemoryDC = GDI32.CreateCompatibleDC(compatibleWindowDC);

			GDI32.BITMAPINFO bitmapInfo = new GDI32.BITMAPINFO
			{
				biSize = 40,
				biWidth = captureWidth,
				biHeight = -captureHeight,
				biPlanes = 1,
				biBitCount = 32,
				biCompression = 0
			};

			IntPtr ppvBits = IntPtr.Zero;

			IntPtr captureBitmap = GDI32.CreateDIBSection(compatibleWindowDC, ref bitmapInfo, GDI32.BMIColorFormat.DIB_RGB_COLORS, ref ppvBits, IntPtr.Zero, 0);

			IntPtr captureDCOriginalBitmap = GDI32.SelectObject(compatibleMemoryDC, captureBitmap);

			// CAPTUREBLT also includes layered windows in the copy.
			GDI32.BitBlt(compatibleMemoryDC, 0, 0, captureWidth, captureHeight, compatibleWindowDC, captureRect.Left, captureRect.Top, GDI32.RasterOp.SRCCOPY | GDI32.RasterOp.CAPTUREBLT);

			if (includeCursor)
			{
				var cursorInfo = new User32.CURSORINFO();
				cursorInfo.cbSize = Marshal.SizeOf(cursorInfo);
				User32.GetCursorInfo(ref cursorInfo);
				OffsetCursorByHotspot(cursorInfo.hCursor, ref cursorInfo.ptScreenPos);
				var desktopRect = GetDesktopRect();
				// The virtual desktop can start at negative coordinates; subtracting its origin
				// moves the cursor into bitmap coordinates starting at 0,0.
				cursorInfo.ptScreenPos.x += desktopRect.Left * -1; // substract negative value to add to higher coordinate
				cursorInfo.ptScreenPos.y += desktopRect.Top * -1;  // substract negative value to add to higher coordinate
				bool success = User32.DrawIconEx(compatibleMemoryDC, cursorInfo.ptScreenPos.x, cursorInfo.ptScreenPos.y, cursorInfo.hCursor, 0, 0, 0, IntPtr.Zero, DrawIconExOptions.DI_NORMAL);
				Debug.Assert(success);
			}

			User32.ReleaseDC(IntPtr.Zero, compatibleWindowDC);

			// The original bitmap must be selected back before DeleteDC, so the capture bitmap
			// remains valid for the caller.
			GDI32.SelectObject(compatibleMemoryDC, captureDCOriginalBitmap);

			GDI32.DeleteDC(compatibleMemoryDC);

			return captureBitmap;
		}

		/// <summary>
		/// DrawIconEx draws the cursor at the cursor hotspot, not the upper left of the icon.  So we
		/// need to adjust it back up by the hotspot amount.
		/// </summary>
		private void OffsetCursorByHotspot(IntPtr hIcon, ref POINT pointCursor)
		{
			User32.ICONINFOEX iconInfo = new User32.ICONINFOEX();
			iconInfo.cbSize = Marshal.SizeOf(iconInfo);
			// GetIconInfoEx creates mask and colour bitmaps owned by the caller, which must be
			// deleted here or they leak.
			if (User32.GetIconInfoEx(hIcon, ref iconInfo))
			{
				pointCursor.x -= iconInfo.xHotspot;
				pointCursor.y -= iconInfo.yHotspot;
				if (iconInfo.hbmMask != IntPtr.Zero)
				{
					GDI32.DeleteObject(iconInfo.hbmMask);
				}
				if (iconInfo.hbmColor != IntPtr.Zero)
				{
					GDI32.DeleteObject(iconInfo.hbmColor);
				}
			}
		}
	}
}
