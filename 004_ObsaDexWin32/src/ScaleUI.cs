using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using Microsoft.Win32;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace ObsaDex.Win32
{
	/// <summary>
	/// ScaleUI class contains methods to handle DPI variation
	/// This class is native to snagit-13/snags project which has most of its UI based on WPF using PresentationFramework.dll
	/// There are lots of unit measures to handle like pixels, points, inch etc., this class mainly concentrates on converting points to pixels, pixels to points and viceversa
	/// In addition to that, this class provide transforms for adjusting scale (usually for WPF objects), overloads for conversion metods to improve readability etc
	/// Currently handling conversion from unit scale to picel scale and reverse (pixels to point, inch to pixels etc), addtion/multiplication/division of rect, point, size structures dpi aware
	/// 
	/// Calculations
	/// Scale = Device DPI / 96 (The reference DPI is 96)
	///	pixelsX=pointX * ( scaleUI.x )
	///	pointX=pixelsX/( scaleUI.x )
	///
	///	pixelsY=pointY * ( scaleUI.y )
	///	pointY=pixelsY/( scaleUI.y )
	///
	///	pixelsInch=pixelsY
	///	pointInch=pointY
	///
	///	pointX = DIPs(logical Pixels)
	/// </summary>
	public static class ScaleUI
	{
		/// <summary>
		/// DPI value for machine in x and y diections is stored in scaleUI.x and scaleUI.y
		/// It will be the same value in both the directions for a standard monitor set up. Only custom screens have they different
		/// </summary>
		private static Point _scaleUI = new Point();

		private static readonly bool IsEightOneOrNewer;

		static ScaleUI()
		{
			var osVersion = Environment.OSVersion.Version;
			// Windows 8.1 reports version 6.3; per-monitor DPI through ShCore is used only from
			// that version on.
			IsEightOneOrNewer = (osVersion.Major == 6 && osVersion.Minor >= 3) || osVersion.Major >= 7;

			if (IsEightOneOrNewer)
			{
				// The handler is never removed, so the scale tracks display changes for the life
				// of the process.
				SystemEvents.DisplaySettingsChanged += (s, a) => InitializeToCurrentDPI();
			}

			InitializeToCurrentDPI();
		}

		/// <summary>
		/// Gets current vertical and horizontal DPI value of the screen in which process is running and assigns to ScaleUI variables
		/// This needs to be called for every screen change in multi monitor set up
		/// </summary>
		public static void InitializeToCurrentDPI()
		{
			IntPtr hDC;

			if (IsEightOneOrNewer) //per monitor dpi aware goes here
			{
				// Point (0,0) always lies on the primary monitor, so this reads the primary
				// monitor's DPI, not the monitor a window is on.
				var monitor = User32.MonitorFromPoint(new POINT(0, 0), MonitorOptions.MONITOR_DEFAULTTOPRIMARY);

				if (monitor != IntPtr.Zero)
				{
					uint dpiX = 0;
					uint dpiY = 0;
					// A zero return means success; any failure falls through to the system-wide
					// DPI below.
					if (ShCore.GetDpiForMonitor(monitor, ShCore.MONITOR_DPI_TYPE.MDT_Effective_DPI, ref dpiX, ref dpiY) == 0)
					{
						ScaleUISetup(dpiX, dpiY);
						return;
					}
				}
			}

			// falling back to system dpi awareness
			IntPtr hWnd = User32.GetDesktopWindow();
			hDC = User32.GetDC(hWnd);
			// The DC must be released after use; it is read only for the two LOGPIXELS values.
			ScaleUISetup(GDI32.GetDeviceCaps(hDC, GDI32.DeviceCap.LOGPIXELSX), GDI32.GetDeviceCaps(hDC, GDI32.DeviceCap.LOGPIXELSY));
			User32.ReleaseDC(hWnd, hDC);
		}

		/// <summary>
		/// Set/calculate value of scale for ui in x and y direction, this will help in converting from point to other unit and viceversa
		/// </summary>
		/// <param name="logPixelsX">Device horizontal DPI</param>
		/// <param name="logPixelsY">Device Vertical DPI</param>
		public static void ScaleUISetup(double logPixelsX, double logPixelsY)
		{
			// Deafult dpi value is 96, so dividing by 96 ad normalizing around 
			_scaleUI.X = logPixelsX / 96;
			// Example: 144 DPI gives a scale of 1.5, so 100 points become 150 pixels. A zero DPI
			// would make every pixel-to-point division infinite.
			_scaleUI.Y = logPixelsY / 96;
		}

		#region Point conversion

		/// <summary>
		/// Convert input parameter in horizontal direction to scaled pixel using scale
		/// </summary>
		/// <param name="x"> x - Number in horizontal scale</param>
		/// <returns>Scaled pixel value of input x</returns>
		public static double ConvertPointToPixelX(double x)
		{
			return x * _scaleUI.X;
		}

		/// <summary>
		/// Convert input parameter in vertical direction to scaled pixel using scale
		/// </summary>
		/// <param name="y"> y - Number in vertical scale </param>
		/// <returns>Scaled pixel value of input y</returns>
		public static double ConvertPointToPixelY(double y)
		{
			return y * _scaleUI.Y;
		}

		/// <summary>
		/// Convert input parameter in horizontal direction to scale point using scale
		/// </summary>
		/// <param name="x"> x - value in scaled horizontal direction </param>
		/// <returns>Scale value of input x</returns>
		public static double ConvertPixelToPointX(double x)
		{
			// Inverse of ConvertPointToPixelX; at a scale of 1.5, 150 pixels become 100 points.
			return x / _scaleUI.X;
		}

		/// <summary>
		/// Convert input parameter in vertical direction to scale point using scale
		/// </summary>
		/// <param name="y"> y - value in scaled vertical direction</param>
		/// <returns>Scaled pixel value of input y</returns>
		public static double ConvertPixelToPointY(double y)
		{
			return y / _scaleUI.Y;
		}

		#endregion Point conversion

		#region Point array Conversion

		/// <summary>
		/// Convert input point to scaled point
		/// </summary>
		/// <param name="point"> point - structure O be converted to scaled value</param>
		/// <returns>Scaled point using scaleUI</returns>
		public static Point ConvertPointsToPixels(Point point)
		{
			return new Point(point.X * _scaleUI.X, point.Y * _scaleUI.Y);
		}

		/// <summary>
		/// Convert input size to scaled size
		/// </summary>
		/// <param name="size"> size - structure O be converted to scaled value</param>
		/// <returns>Scaled point using scaleUI</returns>
		public static Size ConvertPointsToPixels(Size size)
		{
			return new Size(size.Width * _scaleUI.X, size.Height * _scaleUI.Y);
		}

		/// <summary>
		/// Convert input point to normal scale point
		/// </summary>
		/// <param name="point"> point - structure O be converted to normal scale value</param>
		public static void ConvertPixelsToPoints(ref Point point)
		{
			// Modifies the caller's point in place instead of returning a new one.
			point.X = point.X / _scaleUI.X;
			point.Y = point.Y / _scaleUI.Y;
		}

		#endregion Point array Conversion

		#region Array points conversion

		/// <summary>
		/// Converts input point points to scaled pixel
		/// </summary>
		/// <param name="rect">
		/// rect - point structure to be converted to scaled value
		/// </param>
		public static void ConvertPointsToPixels(ref Rect rect)
		{
			// Modifies the caller's rect in place; width and height scale along with the origin.
			rect.X = rect.X * _scaleUI.X;
			rect.Y = rect.Y * _scaleUI.Y;
			rect.Width = rect.Width * _scaleUI.X;
			rect.Height = rect.Height * _scaleUI.Y;
		}

		/// <summary>
		/// Convert input rect to scaled rect
		/// </summary>
		/// <param name="rect"> rect - structure O be converted to scaled value</param>
		/// <returns>Scaled rect using scaleUI</returns>
		public static Rectangle ConvertPixelsToPoints(Rectangle rect)
		{
			// Rounds to the nearest integer, so at a scale of 1.25, 101 pixels become 81 points
			// (80.8 rounded), not 80.
			return new Rectangle(
				(int)System.Math.Round(rect.X / _scaleUI.X),
				(int)System.Math.Round(rect.Y / _scaleUI.Y),
				(int)System.Math.Round(rect.Width / _scaleUI.X),
				(int)System.Math.Round(rect.Height / _scaleUI.Y)
				);
		}

		/// <summary>
		/// Convert input rect to normal scale rect
		/// </summary>
		/// <param name="rect"> point - structure O be converted to normal scale value</param>
		/// <returns>Normal scale rect using scaleUI</returns>
		public static Rect ConvertPixelsToPoints(Rect rect)
		{
			return new Rect(rect.X / _scaleUI.X, rect.Y / _scaleUI.Y, rect.Width / _scaleUI.X, rect.Height / _scaleUI.Y);
		}

		#endregion Array points conversion

		#region Tranform

		/// <summary>
		/// Get point to Pixel scale transform
		/// </summary>
		/// <returns>transform using screen DPI</returns>
		public static Transform PointToPixelTransform
		{
			get
			{
				return new ScaleTransform(_scaleUI.X, _scaleUI.Y);
			}
		}

		/// <summary>
		/// Get pixel to point scale transform
		/// </summary>
		/// <returns>transform using screen DPI</returns>
		public static Transform PixelToPointTransform
		{
			get
			{
				// Reciprocal of PointToPixelTransform; combining the two gives identity.
				return new ScaleTransform(1 / _scaleUI.X, 1 / _scaleUI.Y);
			}
		}

		#endregion Tranform
	}
}
