/*
 * Switches a window to software-only rendering once its native window source exists, by setting
 * the render mode on the HwndSource's composition target.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Interop;

namespace SnagitCommonDotNet.Behaviors
{
    /// <summary>
    /// Sets a window to use software rendering.
    /// </summary>
    public sealed class SoftwareRenderingBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            AssociatedObject.SourceInitialized += AssociatedObject_SourceInitialized;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SourceInitialized -= AssociatedObject_SourceInitialized;
        }

        private void AssociatedObject_SourceInitialized(object sender, EventArgs e)
        {
            try
            {
                // A source that is not an HwndSource is left alone. Any exception is swallowed,
                // which keeps the default render mode.
                if (PresentationSource.FromVisual(AssociatedObject) is HwndSource hWndSource)
                {
                    hWndSource.CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
                }
            }
            catch
            {
                // Don't care.
            }
        }
    }
}
