using System;
using System.Windows;
using System.Windows.Forms;

namespace ObsaDex.Win32
{
	/// <summary>
	/// Important notes for code reviewers and future maintainers:
	/// Screen.AllScreens was/is less reliable at determining which screen an object is on because it has a bug where 0,0 does not appear to
	/// technically be part of the screen it appears to be in (possibly bounds issues?).  This bug was workarounded with the method
	/// DesktopScreenCurrentlyIn which was replaced by the more understandable ScreenContaining.  This method was retained for backwards compatibility
	/// with the macintosh.
	///
	/// Additionally, users may have different scale factors on each screen.  We took the approach we'd have the same coordinates in the WPF DIP system.
	/// This means we convert absolutely everything to DIPS before we ever work with desktop, screen and window Rects.
	/// </summary>
	public static class ScreenHelper
	{
		public class OutOfDesktopBoundsException : Exception
		{
			public OutOfDesktopBoundsException()
			{
			}

			public OutOfDesktopBoundsException(string message)
				: base(message)
			{
			}

			public OutOfDesktopBoundsException(string message, Exception inner)
				: base(message, inner)
			{
			}
		}

		public static Screen DesktopScreenCurrentlyIn(Rect windowPosition)
		{
			// VirtualScreen is in points, matching the DIP coordinates expected in windowPosition.
			var bounds = new Rect(VirtualScreen.Left, VirtualScreen.Top, VirtualScreen.Width, VirtualScreen.Height);
			// A window entirely off the desktop throws instead of falling back to the primary
			// screen.
			if (!bounds.IntersectsWith(windowPosition))
			{
				throw new OutOfDesktopBoundsException();
			}

			return ScreenContaining(windowPosition);
		}

		public static Screen ScreenContaining(Rect windowPosition)
		{
			var screen = Screen.PrimaryScreen;
			foreach (var checkScreen in Screen.AllScreens)
			{
				// WorkingArea is in pixels and is converted to DIPs with one global scale, so all
				// screens are compared in the same units.
				var workArea = ScaleUI.ConvertPixelsToPoints(checkScreen.WorkingArea);
				var workAreaRect = new Rect(workArea.Left, workArea.Top, workArea.Width, workArea.Height);
				if (workAreaRect.IntersectsWith(windowPosition))
				{
					var intersection = workAreaRect;
					intersection.Intersect(windowPosition);

					var checkArea = intersection.Width * intersection.Height;

					var primaryWorkArea = ScaleUI.ConvertPixelsToPoints(screen.WorkingArea);
					var sharedArea = new Rect(primaryWorkArea.Left, primaryWorkArea.Top, primaryWorkArea.Width, primaryWorkArea.Height);
					sharedArea.Intersect(windowPosition);
					var primaryArea = sharedArea.Width * sharedArea.Height;

					// A screen wins when it overlaps more than the current pick does, or when the
					// current pick does not overlap at all. Ties keep the earlier screen.
					if (checkArea > primaryArea || sharedArea == Rect.Empty)
					{
						screen = checkScreen;
					}
				}
			}

			return screen;
		}

		/// <summary>
		/// converts a screen to its index into the current desktop configuration
		/// Screen.AllScreens is the window building block for the desktop
		/// Inverse of DesktopScreenFromIndex
		/// </summary>
		/// <param name="screen"></param>
		/// <returns>uint index of the screen, order is arbitrary but consistent for the session</returns>
		public static uint GetScreenIndexFromScreen(Screen screen)
		{
			// every emperical data point agrees: the first screen is the primary screen, the order
			// is the same as the display screen dropdown in the OS display settings
			uint screenIndex = 0;
			// If the screen is not found, AllScreens.Length is returned, which
			// DesktopScreenFromIndex rejects.
			while (screenIndex < Screen.AllScreens.Length)
			{
				if (Screen.AllScreens[screenIndex].Equals(screen))
				{
					break;
				}
				screenIndex++;
			}
			return screenIndex;
		}

		/// <summary>
		/// converts an index to the Screen in the current desktop configuration
		/// Screen.AllScreens is the window building block for the desktop
		/// Inverse of GetScreenIndexFromScreen
		/// </summary>
		/// <param name="screenIndex">uint, index of the screen, order is arbitrary but consistent for the session</param>
		/// <returns>screen for the index, or null if there's no screen with that index, as would be the case after a monitor disconnect</returns>
		public static Screen DesktopScreenFromIndex(uint screenIndex)
		{
			// An out-of-range index throws, so the null return below is never reached through this
			// path.
			if (screenIndex >= Screen.AllScreens.Length)
			{
				throw new OutOfDesktopBoundsException(string.Format("{0}={1} did not map to a screen ", nameof(screenIndex), screenIndex));
			}
			Screen screen = null;
			var screens = Screen.AllScreens;
			for (uint index = 0; index < screens.Length; index++)
			{
				if (index == screenIndex)
				{
					screen = screens[index];
					break;
				}
			}

			if (screen == null)
			{
				return null;
			}

			// sanity checking
			var workArea = ScaleUI.ConvertPixelsToPoints(screen.WorkingArea);
			var workAreaRect = new Rect(workArea.Left, workArea.Top, workArea.Width, workArea.Height);
			var virtualScreenRect = new Rect(VirtualScreen.Left, VirtualScreen.Top, VirtualScreen.Width, VirtualScreen.Height);
			// A working area that extends past the virtual screen throws rather than returning the
			// screen.
			if (!virtualScreenRect.Contains(workAreaRect))
			{
				throw new OutOfDesktopBoundsException(
					string.Format("The {0} matching {1}={2} is not inside the desktop bounds", nameof(Screen), nameof(screenIndex), screenIndex));
			}

			return screen;
		}
	}
}
