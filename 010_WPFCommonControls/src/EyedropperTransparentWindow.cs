using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using ObsaDex.Win32;

namespace WPFCommonControls
{
    /// <summary>A nearly transparent window over the whole desktop that reports the screen colour under the mouse.</summary>
    public class EyedropperTransparentWindow : Window
    {
        public class HoverColorArgs : EventArgs
        {
            public Color color;
            public Point position;
        }

        public event EventHandler CancelSelectColor;
        public event EventHandler<HoverColorArgs> HoverColor;

        public EyedropperTransparentWindow()
        {
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            Background = new SolidColorBrush(Color.FromArgb(1, 0, 0, 0));
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            Topmost = true;
            Cursor = Cursors.Cross;
            Left = VirtualScreen.Left;
            Top = VirtualScreen.Top;
            Width = VirtualScreen.Width;
            Height = VirtualScreen.Height;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var position = MouseUtils.GetMousePosition();
            var color = ScreenUtils.GetPixelColor((int)position.X, (int)position.Y);
            HoverColor?.Invoke(this, new HoverColorArgs { color = color, position = position });
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            Close();
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);
            Cancel();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Escape)
                Cancel();
        }

        private void Cancel()
        {
            CancelSelectColor?.Invoke(this, EventArgs.Empty);
            Close();
        }
    }
}
