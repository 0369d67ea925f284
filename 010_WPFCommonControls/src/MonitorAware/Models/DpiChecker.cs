using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using ObsaDex.Win32;
using Scale = global::MonitorAware.MonitorAware.Models.Scale;

namespace MonitorAware.Models
{
    /// <summary>Reads the DPI of the monitor under a visual or a point, and maps it to the scale the app must apply itself.</summary>
    public static class DpiChecker
    {
        private const int ProcessPerMonitorDpiAware = 2;

        [DllImport("shcore.dll")]
        private static extern int GetProcessDpiAwareness(IntPtr hprocess, out int value);

        public static bool IsAppScalingForDpiChanges()
        {
            try
            {
                return GetProcessDpiAwareness(IntPtr.Zero, out int awareness) == 0 && awareness == ProcessPerMonitorDpiAware;
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
        }

        public static Dpi GetDpiFromVisual(Visual visual)
        {
            var dpi = VisualTreeHelper.GetDpi(visual);
            return new Dpi(dpi.PixelsPerInchX, dpi.PixelsPerInchY);
        }

        public static Dpi? GetDpiFromElementOnScreen(FrameworkElement element)
        {
            if (PresentationSource.FromVisual(element) == null)
                return null;
            var center = element.PointToScreen(new Point(element.ActualWidth / 2, element.ActualHeight / 2));
            return GetDpiFromScreenPoint(center);
        }

        public static Dpi? GetDpiFromWindowPoint(FrameworkElement element, Point point)
        {
            var window = Window.GetWindow(element);
            if (window == null || PresentationSource.FromVisual(window) == null)
                return null;
            return GetDpiFromScreenPoint(window.PointToScreen(point));
        }

        public static Scale GetScaleFromMonitorDpi(Dpi dpi)
        {
            if (IsAppScalingForDpiChanges())
                return new Scale(1.0, 1.0);
            var system = GetSystemDpi();
            return new Scale(dpi.X / system.X, dpi.Y / system.Y);
        }

        public static Transform GetScaleTransformFromMonitorDpi(Dpi dpi)
        {
            var scale = GetScaleFromMonitorDpi(dpi);
            return new ScaleTransform(scale.X, scale.Y);
        }

        public static Dpi? GetDpiFromScreenPoint(Point pointInPixels)
        {
            var monitor = User32.MonitorFromPoint(new POINT((int)pointInPixels.X, (int)pointInPixels.Y), MonitorOptions.MONITOR_DEFAULTTOPRIMARY);
            uint dpiX = 0, dpiY = 0;
            if (monitor != IntPtr.Zero && ShCore.GetDpiForMonitor(monitor, ShCore.MONITOR_DPI_TYPE.MDT_Effective_DPI, ref dpiX, ref dpiY) == 0)
                return new Dpi(dpiX, dpiY);
            return null;
        }

        public static Dpi GetSystemDpi()
        {
            var hWnd = User32.GetDesktopWindow();
            var hDC = User32.GetDC(hWnd);
            var dpi = new Dpi(GDI32.GetDeviceCaps(hDC, GDI32.DeviceCap.LOGPIXELSX), GDI32.GetDeviceCaps(hDC, GDI32.DeviceCap.LOGPIXELSY));
            User32.ReleaseDC(hWnd, hDC);
            return dpi;
        }
    }
}
