/*
 * Clears the maximize-box bit from a window's native style once its handle exists, so the title
 * bar has no maximize button.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Interop;
using System.Windows.Shell;
using ObsaDex.Win32;

namespace SnagitCommonDotNet.Behaviors
{
    /// <summary>
    /// A behavior that removes the maximize button from a dialog box
    /// </summary>
    public class DisableWindowMaximizeBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            // The native handle exists only from SourceInitialized onward, so the style change
            // waits for that event.
            AssociatedObject.SourceInitialized += AssociatedObject_SourceInitialized;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SourceInitialized -= AssociatedObject_SourceInitialized;
        }

        private void AssociatedObject_SourceInitialized(object sender, System.EventArgs e)
        {
            WindowInteropHelper helper = new WindowInteropHelper(AssociatedObject);
            IntPtr hwnd = helper.Handle;
            int nWindowLong = User32.GetWindowLong(hwnd, WindowLongIndex.GWL_STYLE);

            // Only this one bit is cleared; every other style bit read above is written back
            // unchanged.
            nWindowLong &= ~( /* WS_MAXIMIZEBOX = */ 0x00010000);
            User32.SetWindowLong(hwnd, WindowLongIndex.GWL_STYLE, nWindowLong);

            // Setting the attached WindowChrome to null and back to the same instance makes
            // WindowChrome apply itself again after the style change. Windows without a
            // WindowChrome skip this step.
            WindowChrome windowChrome = WindowChrome.GetWindowChrome(AssociatedObject);
            if (windowChrome != null)
            {
                WindowChrome.SetWindowChrome(AssociatedObject, null);
                WindowChrome.SetWindowChrome(AssociatedObject, windowChrome);
            }
        }
    }
}
