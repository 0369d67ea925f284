/*
 * Converts, resizes and recolors GDI+ bitmaps and raw bitmap handles. AdjustBrightnessOfBitmap
 * redraws a bitmap onto itself through a color matrix, while ResizeBitmap draws into a new bitmap
 * of computed size. The two handle converters either copy an HBITMAP through GDI+ or wrap its
 * pixel memory directly, the latter using the GetObject import and BITMAP struct.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using ObsaDex.Win32;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;

namespace WPFCommonControls.Utilities
{
	public static class BitmapUtils
	{
		/// <summary>
		/// nCount must be the marshaled size of BITMAP so GetObject fills the whole struct.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "GetObject", CharSet = CharSet.Auto)]
		public static extern int GetObjectBitmap(IntPtr hObject, int nCount, ref BITMAP lpObject);

		/// <summary>
		/// Field order and types follow the Win32 BITMAP layout, since marshaling fills it by
		/// position.
		/// </summary>
		public struct BITMAP
		{
			public int bmType;
			public int bmWidth;
			public int bmHeight;
			public int bmWidthBytes;
			public UInt16 bmPlanes;
			public UInt16 bmBitsPixel;
			public IntPtr bmBits;
		}

		// adjust brightness
		public static Bitmap AdjustBrightnessOfBitmap(Bitmap img , float factor)
		{
			// create image attribute
			var colormatrix = new ColorMatrix(new[]
			{
				new[] {factor, 0, 0, 0, 0f},
				new[] {0, factor, 0, 0, 0f},
				new[] {0, 0, factor, 0, 0f},
				new[] {0, 0, 0, 1f, 0f},
				new[] {0, 0, 0, 0, 1f}
			});

			// The diagonal factor scales red, green and blue; for example 1.5 turns a channel
			// value of 100 into 150.
			var attributes = new ImageAttributes();
			attributes.SetColorMatrix(colormatrix);

			// draw bitmap with changed property
			Graphics g = Graphics.FromImage(img);
			// Source and destination are the same bitmap, so img itself is changed and returned,
			// not a copy. The pixels are replaced, not blended over themselves, so alpha is kept.
			g.CompositingMode = CompositingMode.SourceCopy;
			g.DrawImage(img , new Rectangle(0,0,img.Width, img.Height), 0 , 0 , img.Width , img.Height , GraphicsUnit.Pixel , attributes);

			// dispose and return result
			attributes.Dispose();
			g.Dispose();
			return img;
		}

		/// <summary>
		/// Builds the WPF source from a fresh HBITMAP made through GDI+ and deletes only that copy;
		/// hBitmap is never deleted here, so it stays the caller's to free.
		/// </summary>
		public static BitmapSource ConvertHBitmapToBitmapSource ( IntPtr hBitmap )
		{
			var gdiBitmap = System.Drawing.Image.FromHbitmap(hBitmap);
			var hBitmap2 = gdiBitmap.GetHbitmap();
			gdiBitmap.Dispose();
				BitmapSource outputBitmap = Imaging.CreateBitmapSourceFromHBitmap ( hBitmap2 , IntPtr.Zero , Int32Rect.Empty , BitmapSizeOptions.FromEmptyOptions());
				GDI32.DeleteObject(hBitmap2);

			return outputBitmap;
		}

		public static Bitmap ResizeBitmap ( System.Drawing.Bitmap bmp, double targetWidth, double targetHeight, bool keepAspectRatio = true )
		{
			// Calculate new dims that maintain aspect ratio, if option enabled
			if (keepAspectRatio)
			{
				// The smaller scale factor keeps both sides inside the target: a 400x200 bitmap
				// into 100x100 gives min(0.25, 0.5) = 0.25, so 100x50.
				double aspectRatio = Math.Min(targetWidth / bmp.Width, targetHeight / bmp.Height);
				targetWidth = aspectRatio * bmp.Width;
				targetHeight = aspectRatio * bmp.Height;
			}

			// The int casts truncate, so 99.9 becomes 99; a side below 1 makes the Bitmap
			// constructor throw.
			Bitmap newImage = new Bitmap((int)targetWidth, (int)targetHeight);
			using (Graphics gr = Graphics.FromImage(newImage))
			{
				gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				gr.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
				gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				gr.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
				gr.DrawImage(bmp, new System.Drawing.Rectangle(0, 0, (int)targetWidth, (int)targetHeight));
			}
			return newImage;
		}

		public static Bitmap ConvertHBitmamToBitmap(System.IntPtr hBitmap)
		{
			var bitmap = new BITMAP();
			GetObjectBitmap(hBitmap, Marshal.SizeOf(bitmap), ref bitmap);
			// Wraps the handle's pixel memory without copying, assuming 32 bits per pixel and a
			// stride of width times four; bmBits is set only for DIB sections.
			Bitmap newBitmap = new Bitmap(bitmap.bmWidth, bitmap.bmHeight, bitmap.bmWidth * 4, System.Drawing.Imaging.PixelFormat.Format32bppArgb, bitmap.bmBits);
			// The vertical flip treats the source rows as stored bottom-up, as in a bottom-up DIB.
			newBitmap.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipY);
			return newBitmap;
		}


	}


}
