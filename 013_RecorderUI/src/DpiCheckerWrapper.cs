using System.Windows;
using MonitorAware.Models;
using ObsaDex.Win32;

namespace RecorderUI
{
    public class DpiCheckerWrapper : IDPIChecker
    {
        public Dpi GetDpiFromRect(Rect sourceRect)
        {
            var center = new Point(sourceRect.Left + sourceRect.Width / 2, sourceRect.Top + sourceRect.Height / 2);
            return DpiChecker.GetDpiFromScreenPoint(center) ?? GetSystemDpi();
        }

        public Rect ScaleUIPointToPixelTransformBounds(Rect src)
        {
            return ScaleUI.PointToPixelTransform.TransformBounds(src);
        }

        public Dpi GetSystemDpi()
        {
            return DpiChecker.GetSystemDpi();
        }
    }
}
