/*
 * Gives each application id a GUID that survives restarts by storing it in a file under the
 * roaming application data folder. The first call for an id generates and writes the GUID, and
 * later calls read the file back. The file is read on every lookup rather than cached.
 */
using System;
using System.IO;
using ObsaDex.MobileConnect;

namespace ObsaDex.MobileConnect.HttpServer
{
    public class FileServiceIdProvider : IServiceIdProvider
    {
        public string GetServiceId(string applicationId)
        {
            string newServiceId;
            return TryGetServiceId(applicationId, out newServiceId) ? newServiceId : GenerateServiceId(applicationId);
        }

        private static bool TryGetServiceId(string appId, out string serviceId)
        {
            // Despite its name, the variable ends up holding a file path, "…\SOLVOFENConnect_"
            // plus the app id.
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"ObsaDex\SOLVOFENConnect");
            folder = Path.Combine(folder, "SOLVOFENConnect_" + appId);
            if (File.Exists(folder))
            {
                // The whole file text is returned unchanged as the service id.
                serviceId = File.ReadAllText(folder);
                return true;
            }

            serviceId = null;
            return false;
        }

        private static string GenerateServiceId(string appId)
        {
            var id = Guid.NewGuid().ToString();

            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"ObsaDex\SOLVOFENConnect");
            // The parent directory must exist before WriteAllText can create the file inside it.
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            folder = Path.Combine(folder, "SOLVOFENConnect_" + appId);
            // Creates or overwrites the per-app file with the new GUID.
            File.WriteAllText(folder, id);
            return id;
        }
    }
}
