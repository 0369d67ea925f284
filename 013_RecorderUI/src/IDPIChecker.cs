/*
 * Looks up the DPI for a rectangle or for the system, and converts scaled-UI bounds to pixels.
 */
using System.Windows;
using MonitorAware.Models;

namespace RecorderUI
{
    public interface IDPIChecker
    {
        Dpi GetDpiFromRect(Rect sourceRect);
        Rect ScaleUIPointToPixelTransformBounds(Rect src);

        Dpi GetSystemDpi();
    }
}
