using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using MeldaLia;

namespace ValneRa
{
    static class UpdaterHelpers
    {
        /// <summary>
        /// Starts the restart prompt (FenraTix.exe), which is installed beside the updater.
        /// </summary>
        public static void LaunchUpdaterRestartUtility()
        {
            var path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "FenraTix.exe");
            Logging.Info("LaunchUpdaterRestartUtility: " + path);
            try
            {
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = false }).Dispose();
            }
            catch (Win32Exception e)
            {
                EventLogHelper.WriteTypeEntry(e, EventLogEntryType.Warning);
            }
        }
    }
}
