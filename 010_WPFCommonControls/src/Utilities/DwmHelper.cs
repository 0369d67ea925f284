/*
 * Enables Desktop Window Manager non-client rendering for a WPF window and then extends its frame
 * by a one-pixel margin. If the window has no HWND yet, the work waits for a one-shot
 * SourceInitialized handler; otherwise it runs at once. A missing DWM library is ignored.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace WPFCommonControls.Utilities
{
	/// <summary>
	/// Provides supporting methods for WPF windows to communicate directly with the Desktop Window Manager via
	/// unmanaged code.
	/// </summary>
	public static class DwmHelper
	{
		/// <summary>
		/// On application versions earlier than Windows Vista no offset behind the transparency glass is added.
		/// This behavior leads to identically looking windows; the differences between these windows is
		/// already very small with this behavior, but it can be optimized by enabling it explicitly.
		/// </summary>
		/// <param name="window">Changes will be made to this window.</param>
		public static void EnableDwmManagementOfWindow ( Window window )
		{
			// No presentation source means the window has no handle to pass to DWM yet.
			if (PresentationSource.FromVisual(window) == null)
			{
				window.SourceInitialized += OnWindowSourceInitialized;
			}
			else
			{
				EnableDwm ( window );
			}
		}

		/// <summary>
		/// Event handler for the window SourceInitialized event
		/// </summary>
		static void OnWindowSourceInitialized ( object sender, EventArgs e )
		{
			var window = (Window)( sender );
			EnableDwm ( window );
			// The handler removes itself, so each deferred registration enables DWM once.
			window.SourceInitialized -= OnWindowSourceInitialized;
		}

		static void EnableDwm( Window window )
		{
			try
			{
				var windowHandle = new WindowInteropHelper(window).Handle;
				var ncrp = (int)NativeMethods.DwmNcRenderingPolicy.Enabled;

				// The frame is extended only when DWM accepts the rendering policy, with zero
				// meaning S_OK; on any other result the window is left as it was.
				if (NativeMethods.DwmSetWindowAttribute(windowHandle, NativeMethods.DwmWindowAttribute.NCRenderingPolicy, ref ncrp, sizeof ( int ) ) == 0/*S_OK*/)
				{
					var margins = new NativeMethods.Margins(0, 0, 0, 1);
					NativeMethods.DwmExtendFrameIntoClientArea(windowHandle, ref margins);
				}
			}
			catch (DllNotFoundException)
			{
				// OS doesn't support the features we need
			}
		}
	}
}
