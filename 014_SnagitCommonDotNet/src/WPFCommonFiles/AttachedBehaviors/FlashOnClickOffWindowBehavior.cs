/*
 * Window behavior that recolors a shape when the window's non-client area is activated or
 * deactivated. Once the window's HWND exists, it hooks the window procedure. Each WM_NCACTIVATE
 * message then sets FlashShape's fill to ActiveBrush or InactiveBrush.
 */
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WPFCommonFiles.AttachedBehaviors
{
    /// <summary>
    /// Flashes the given shape when its associated window does not own the foreground window.
    /// </summary>
    public class FlashOnClickOffWindowBehavior : Behavior<Window>
    {
        public static readonly DependencyProperty FlashShapeProperty =
          DependencyProperty.Register("FlashShape", typeof(Shape), typeof(FlashOnClickOffWindowBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Both brushes default to black, and a metadata default is one instance shared by every
        /// behavior, so distinct colors must be set explicitly.
        /// </summary>
        public static readonly DependencyProperty ActiveBrushProperty =
            DependencyProperty.Register("ActiveBrush", typeof(SolidColorBrush), typeof(FlashOnClickOffWindowBehavior), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        public static readonly DependencyProperty InactiveBrushProperty =
            DependencyProperty.Register("InactiveBrush", typeof(SolidColorBrush), typeof(FlashOnClickOffWindowBehavior), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        /// <summary>
        /// Must be attached before the window's SourceInitialized fires; otherwise the hook is
        /// never added.
        /// </summary>
        protected override void OnAttached()
        {
            base.AssociatedObject.SourceInitialized += this.OnSourceInitialized;
        }

        protected override void OnDetaching()
        {
            base.AssociatedObject.SourceInitialized -= this.OnSourceInitialized;
        }

        public Shape FlashShape
        {
            get { return (Shape)this.GetValue(FlashShapeProperty); }
            set { this.SetValue(FlashShapeProperty, value); }
        }

        public SolidColorBrush ActiveBrush
        {
            get { return (SolidColorBrush)this.GetValue(ActiveBrushProperty); }
            set { this.SetValue(ActiveBrushProperty, value); }
        }

        public SolidColorBrush InactiveBrush
        {
            get { return (SolidColorBrush)this.GetValue(InactiveBrushProperty); }
            set { this.SetValue(InactiveBrushProperty, value); }
        }

        private void OnSourceInitialized(object sender, System.EventArgs e)
        {
            var hWnd = new WindowInteropHelper(base.AssociatedObject).Handle;
            // The handle stays zero while no HWND exists, in which case no hook is installed.
            if (hWnd != System.IntPtr.Zero)
            {
                HwndSource source = HwndSource.FromHwnd(hWnd);
                source?.AddHook(WndProc);
            }
        }

        /// <summary>
        /// FlashShape must be set before activation messages arrive. A nonzero wParam marks the
        /// caption active; switching to another app sends zero, which applies InactiveBrush.
        /// </summary>
        private System.IntPtr WndProc(System.IntPtr hwnd, int msg, System.IntPtr wParam, System.IntPtr lParam, ref bool handled)
        {
            const int WM_NCACTIVATE = 0x0086;

            if (msg == WM_NCACTIVATE)
            {
                var isOn = wParam != System.IntPtr.Zero;
                this.FlashShape.Fill = isOn ? this.ActiveBrush : this.InactiveBrush;
            }

            // Returning zero without setting handled lets the window still process the message
            // normally.
            return System.IntPtr.Zero;
        }
    }
}
