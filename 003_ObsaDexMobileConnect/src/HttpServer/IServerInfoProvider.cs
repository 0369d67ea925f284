/*
 * Source of the values InfoController returns; the two properties can be changed while the server
 * runs.
 */
namespace ObsaDex.MobileConnect.HttpServer
{
    public interface IServerInfoProvider
    {
        string FriendlyName { get; set; }
        int MaxImageDimension { get; set; }
        string GetHostName();
        string GetPlatform();
        string GetServiceId();
        string[] GetSupportedApplications();
        string GetApplicationId();
    }
}
