/*
 * Reads the update server name from the executing assembly's configuration file once and caches
 * it. When the key is absent, it falls back to a built-in "assembly!type" value.
 */
using System;
using System.Configuration;
using System.Reflection;
using MeldaLia;

namespace ValneRa.Server
{
    internal static class Settings
    {
        private static string _updateServer;
        
        public static string UpdateServer
        {
            get
            {
                // An empty configured value is not cached, so the file is read again on the next
                // access.
                if (String.IsNullOrEmpty(_updateServer))
                {
                    var setting = GetSetting("UpdateServer");
                    _updateServer = (setting == null) ? "RennoRex!ValneRa.Server.ObsaDexWebService" : setting.Value;
                }

                return _updateServer;
            }
        }

        /// <summary>
        /// Opens the configuration of the executing assembly's file and logs the key, its value or
        /// "Not found", and the file location.
        /// </summary>
        private static KeyValueConfigurationElement GetSetting(string name)
        {
            var executingAssembly = Assembly.GetExecutingAssembly();
            var fileLocation = executingAssembly.Location;
            var configuration = ConfigurationManager.OpenExeConfiguration(fileLocation);

            KeyValueConfigurationElement setting = configuration.AppSettings.Settings[name];
            Logging.Info(string.Format("{0}={1} : {2}", name, setting == null ? "Not found" : setting.Value, fileLocation));
            return setting;
        }
    }
}
