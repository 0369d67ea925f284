/*
 * Two settable flags: auto-update DPI position and DPI scale.
 */
namespace MonitorAware.Models;

public interface IMonitorAwareSetting
{
    bool ShouldAutoUpdateDPIPosition { get; set; }
    bool ShouldAutoUpdateDPIScale { get; set; }
}
