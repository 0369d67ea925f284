/*
 * Sets or clears single extended-style bits on a WPF window's HWND, and lifts a window's owner
 * into the topmost band. Each setter reads GWL_EXSTYLE, changes one flag and writes the whole
 * value back, so all other bits stay as they were. Every method needs the window's handle to
 * exist, so call them after SourceInitialized.
 */
using ObsaDex.Win32;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Interop;

namespace WPFCommonControls.Utilities
{
	public static class ExtendedWindowStylesHelper
	{
		public static void SetToolWindow(Window window, bool isToolWindow)
		{
			var helper = new WindowInteropHelper(window);
			IntPtr handle = helper.Handle;

			var prevExStyle = User32.GetWindowLong(handle, WindowLongIndex.GWL_EXSTYLE);
			var exStyle = User32.GetWindowLong(handle, WindowLongIndex.GWL_EXSTYLE);
			// OR adds WS_EX_TOOLWINDOW and AND with its complement removes only that bit;
			// repeating either call leaves the style unchanged.
			if (isToolWindow)
				exStyle |= (int)WindowStylesEx.WS_EX_TOOLWINDOW;
			else
				exStyle &= ~(int)WindowStylesEx.WS_EX_TOOLWINDOW;
			User32.SetWindowLong(handle, WindowLongIndex.GWL_EXSTYLE, exStyle);
		}

		/// <summary>
		/// Same read-modify-write as SetToolWindow, applied to the WS_EX_TRANSPARENT bit.
		/// </summary>
		public static void SetTransparent(Window window, bool isTransparent)
		{
			var helper = new WindowInteropHelper(window);
			IntPtr handle = helper.Handle;

			var prevExStyle = User32.GetWindowLong(handle, WindowLongIndex.GWL_EXSTYLE);
			var exStyle = User32.GetWindowLong(handle, WindowLongIndex.GWL_EXSTYLE);
			if (isTransparent)
				exStyle |= (int)WindowStylesEx.WS_EX_TRANSPARENT;
			else
				exStyle &= ~(int)WindowStylesEx.WS_EX_TRANSPARENT;
			User32.SetWindowLong(handle, WindowLongIndex.GWL_EXSTYLE, exStyle);
		}

		/// <summary>
		/// Set top Z-order of a Window's owner. This essentially brings the owner of the window to the top of Alt+Tab sequence.
		/// </summary>
		/// <param name="window">The window whose owner's Z-order to change.</param>
		public static void SetOwnerTopMost(Window window)
		{
			IntPtr ownerHandle = User32.GetWindow(new WindowInteropHelper(window).Handle, GetWindowCmd.GW_OWNER);
			// GW_OWNER gives zero for an unowned window, and then nothing changes; otherwise the
			// flags keep the owner's position, size and activation, so only its Z-order moves.
			if (ownerHandle != IntPtr.Zero)
			{
				// Set WS_EX_TOPMOST style bit
				User32.SetWindowPos(ownerHandle, SetWindowPosInsertAfter.TOPMOST, 0, 0, 0, 0,
					SetWindowPosFlags.SWP_NOACTIVATE |
					SetWindowPosFlags.SWP_NOMOVE | SetWindowPosFlags.SWP_NOSIZE);
			}
		}

	}


}
