using System;
using System.Windows;
using MonitorAware.Models;
using ObsaDex.Win32;

namespace RecorderUI
{
    public class DpiCheckerWrapper : IDPIChecker
    {
        public Dpi GetDpiFromRect(Rect sourceRect)
        {
            var center = new POINT((int)(sourceRect.Left + sourceRect.Width / 2), (int)(sourceRect.Top + sourceRect.Height / 2));
            var monitor = User32.MonitorFromPoint(center, MonitorOptions.MONITOR_DEFAULTTOPRIMARY);
            uint dpiX = 0;
            uint dpiY = 0;
            if (monitor != IntPtr.Zero && ShCore.GetDpiForMonitor(monitor, ShCore.MONITOR_DPI_TYPE.MDT_Effective_DPI, ref dpiX, ref dpiY) == 0)
            {
                return new Dpi(dpiX, dpiY);
            }

            return GetSystemDpi();
        }

        public Rect ScaleUIPointToPixelTransformBounds(Rect src)
        {
            return ScaleUI.PointToPixelTransform.TransformBounds(src);
        }

        public Dpi GetSystemDpi()
        {
            var hWnd = User32.GetDesktopWindow();
            var hDC = User32.GetDC(hWnd);
            var dpi = new Dpi(GDI32.GetDeviceCaps(hDC, GDI32.DeviceCap.LOGPIXELSX), GDI32.GetDeviceCaps(hDC, GDI32.DeviceCap.LOGPIXELSY));
            User32.ReleaseDC(hWnd, hDC);
            return dpi;
        }
    }
}
