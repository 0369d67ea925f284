/*
 * Supplies the server description for the info endpoint, holding the app id, friendly name and
 * maximum image dimension given at construction. The host name comes from a DNS lookup of the
 * network adapter's address on each call. The service id is delegated to an IServiceIdProvider, by
 * default the file-backed one. The platform is a fixed value.
 */
using System.Net;
using System.Net.NetworkInformation;
using ZXing;

namespace ObsaDex.MobileConnect.HttpServer
{
    public class ServerInfoProvider: IServerInfoProvider
    {
        /// <summary>
        /// Constant reported by GetPlatform.
        /// </summary>
        private const string _platform = "win";
        private readonly string _appId;
        private readonly IServiceIdProvider _serviceIdProvider;

        public string FriendlyName { get; set; }
        public int MaxImageDimension { get; set; }

        public ServerInfoProvider(string appId, string friendlyName, int maxImageDimension)
        {
            _appId = appId;
            FriendlyName = friendlyName;
            MaxImageDimension = maxImageDimension;
            // With this constructor the service id is persisted through FileServiceIdProvider; the
            // other constructor takes any provider, for example a test double.
            _serviceIdProvider = new FileServiceIdProvider();
        }

        public ServerInfoProvider(string appId, string friendlyName, int maxImageDimension, IServiceIdProvider serviceIdProvider)
        {
            _appId = appId;
            FriendlyName = friendlyName;
            MaxImageDimension = maxImageDimension;
            _serviceIdProvider = serviceIdProvider;
        }

        public string GetHostName()
        {
            var ip = NetworkAdapter.GetInterNetworkAddress();
            // Reverse lookup of the adapter address, done on every call with no caching.
            var hostEntry = Dns.GetHostEntry(ip);
            return hostEntry.HostName;
        }

        public string GetServiceId()
        {
            // Delegates with the stored app id on each call, so the file-backed provider reads its
            // file every time.
            return _serviceIdProvider.GetServiceId(_appId);
        }

        public string[] GetSupportedApplications()
        {
            // A new one-element array each call.
            return new[]
            {
                _appId
            };
        }

        public string GetPlatform()
        {
            return _platform;
        }

        public string GetApplicationId()
        {
            return _appId;
        }
    }
}
