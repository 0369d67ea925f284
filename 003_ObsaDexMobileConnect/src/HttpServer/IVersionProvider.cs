/*
 * Supplies the current and minimum version integers served by VersionController.
 */
namespace ObsaDex.MobileConnect.HttpServer
{
    public interface IVersionProvider
    {
        int GetCurrent();
        int GetMinimum();
    }
}
