/*
 * Hooks a window's message processing and marks system-menu keyboard activation and close commands
 * as handled, so Alt, Alt+Space, Alt+F4 and the close button do nothing. Other system commands
 * pass through, and the window's handle must already exist.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace WPFCommonControls.Utilities
{
	public class PreventSystemCommandsHelper
	{
		public static void PreventSystemMenuAndAltF4Closing ( Window windowToRegister )
		{
			HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(windowToRegister).Handle);
			source.AddHook(WndProc);
		}

		private static IntPtr WndProc ( System.IntPtr windowHandle , int message , IntPtr wParam , IntPtr lParam , ref bool handled )
		{
			if (IsMessageForLaunchingMenuOrClosingWindow(message, wParam))
				handled = true;

			return IntPtr.Zero;
		}

		private static bool IsMessageForLaunchingMenuOrClosingWindow ( int message , IntPtr wParam )
		{
			// Converting wParam with ToInt64 makes the comparison the same in 32- and 64-bit
			// processes.
			return message == 0x0112/*WM_SYSCOMMAND*/ && ( wParam.ToInt64() == 0xF100/*SC_KEYMENU*/ || wParam.ToInt64() == 0xF060/*SC_CLOSE*/ );
		}
	}
}
