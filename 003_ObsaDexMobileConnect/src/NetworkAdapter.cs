using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ObsaDex.MobileConnect
{
    public static class NetworkAdapter
    {
        /// <summary>
        /// The first IPv4 address of a working, non-loopback network adapter (the loopback address if there is none).
        /// </summary>
        public static IPAddress GetInterNetworkAddress()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                       .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                       .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                       .Select(a => a.Address)
                       .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)
                   ?? IPAddress.Loopback;
        }
    }
}
