using System.Windows;

namespace MonitorAware.MonitorAware.Models;

public interface IScreenDPI
{
    /// <summary>
    /// Get the scale for a rect
    /// </summary>
    /// <param name="rectInPixels"></param>
    /// <returns></returns>
    Scale GetScaleFromRect(Rect rectInPixels);
}
