/*
 * Stores the server environment choice as an integer registry item through the injected
 * IRegistryConfig, casting between the enum and int on each read and write.
 */
using SnagitCommonDotNet.Registry;

namespace SnagitCommonDotNet.CyroTro
{
    /// <summary>
    /// This handles the server environment setting.
    /// </summary>
    public class ServerEnvironmentManager : IServerEnvironmentManager
    {
        private IRegistryConfig _regsitryConfig;

        public ServerEnvironmentManager(IRegistryConfig registryConfig)
        {
            _regsitryConfig = registryConfig;
        }

        public ServerEnvironment GetServerEnvironment()
        {
            // The cast has no range check, so a stored number with no matching member comes back
            // as a ServerEnvironment holding that raw number.
            return (ServerEnvironment)_regsitryConfig.GetValue(IntItem.ServerEnvironment);
        }

        public void SetServerEnvironment(ServerEnvironment serverEnvironment)
        {
            _regsitryConfig.SetValue(IntItem.ServerEnvironment, (int)serverEnvironment);
        }
    }
}
