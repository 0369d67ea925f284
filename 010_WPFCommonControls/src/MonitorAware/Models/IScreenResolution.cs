using System.Windows;

namespace MonitorAware.Models;
/// <summary>
/// Provides screen resolution information
/// </summary>
public interface IScreenResolution
{
    /// <summary>
    /// Get the screen size from a window
    /// </summary>
    /// <param name="window"></param>
    /// <returns></returns>
    Size FromWindow(Window window);
}
