/*
 * Makes a window cover the whole virtual screen. On attach it sets the window's position and size
 * from the virtual screen bounds. Once the window has loaded, it converts those bounds from points
 * to pixels and moves the window natively, so the window covers every monitor whatever its DPI.
 * Detaching removes the Loaded handler.
 */
namespace MonitorAware.AttachedBehaviors
{
    using Microsoft.Xaml.Behaviors;
    using System.Windows;
    using WPFCommonControls.ExtensionMethods;
    using ObsaDex.Win32;

    /// <summary>
    /// Stretches a <see cref="Window" /> over the whole virtual screen,
    /// spanning all monitors regardless of their DPI.
    /// </summary>
    public sealed class MultiDpiFullscreenWindowBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            this.AssociatedObject.Loaded += this.OnAssociatedObjectLoaded;
            this.SetInitialWindowPosition();
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.Loaded -= this.OnAssociatedObjectLoaded;
        }

        private void OnAssociatedObjectLoaded(object sender, RoutedEventArgs e)
        {
            this.AssociatedObject.MoveWindow(0, 0, 1, 1);

            var rect = VirtualScreen.Rect;
            // The rectangle is converted in place, so the following MoveWindow call receives pixel
            // values rather than points.
            ScaleUI.ConvertPointsToPixels(ref rect);

            this.AssociatedObject.MoveWindow(rect.X, rect.Y, rect.Width, rect.Height);
        }

        private void SetInitialWindowPosition()
        {
            // OnAttached calls this with no window, so nothing is sized then; the Loaded handler
            // still sets the final pixel bounds.
            if (this.AssociatedObject == null)
            {
                return;
            }

            this.AssociatedObject.Top    = VirtualScreen.Top;
            this.AssociatedObject.Left   = VirtualScreen.Left;
            this.AssociatedObject.Width  = VirtualScreen.Width;
            this.AssociatedObject.Height = VirtualScreen.Height;
        }
    }
}
