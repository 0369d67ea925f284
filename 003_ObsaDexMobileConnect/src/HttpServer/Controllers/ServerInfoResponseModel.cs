/*
 * Body of the info response; InfoController fills each property from IServerInfoProvider.
 */
namespace ObsaDex.MobileConnect.HttpServer.Controllers
{
    public class ServerInfoResponseModel
    {
        public string HostName { get; set; }
        public string ServiceId { get; set; }
        public string FriendlyName { get; set; }
        /// <summary>
        /// ServerInfoProvider supplies a single entry, its application id.
        /// </summary>
        public string[] SupportedApplications { get; set; }
        public int MaximumImageDimension { get; set; }
        public string Platform { get; set; }
    }
}
