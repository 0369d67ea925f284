/*
 * Maps an application id to a service id; FileServiceIdProvider keeps it on disk.
 */
namespace ObsaDex.MobileConnect.HttpServer
{
    public interface IServiceIdProvider
    {
        string GetServiceId(string applicationId);
    }
}
