/*
 * Finds per-application support config files, checks their version and copies a chosen file's
 * settings into the product settings. Files are matched by the configured extension and searched
 * recursively under the all-users SupportTool data folder, then the per-user ObsaDex folder. Each
 * file is a flat JSON object of string keys and values. GetAppsWithValidConfigFiles turns
 * supported files into application names, and UpdateConfigProperties later looks a name back up,
 * overwrites the matching Product settings and saves them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using SupportTool.Properties;

namespace SupportTool.Main
{
    /// <summary>
    /// Class used to encapsulate all methods concerning interaction with .tscsupport files
    /// </summary>
    class ConfigFileHelper
    {
        #region Private Variables

        /// <summary>
        /// The version of the config files supported by this version of Support Tool
        /// </summary>
        private readonly Version _supportedVersion = new Version("1.0.0");

        /// <summary>
        /// Key used to specify the version of a config file
        /// </summary>
        private const string _versionKey = "Version";

        #endregion //Private Variables

        #region Private Methods

        /// <summary>
        /// Gets the path to the user specific application data folder
        /// </summary>
        /// <returns>Path to %localappdata%/ObsaDex</returns>
        private string GetSolvofenLocalAppDataDirectory()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ObsaDex");
        }

        /// <summary>
        /// Gets the path to Support Tool's application data folder accessible by all users
        /// </summary>
        /// <returns>Path to %programdata%/ObsaDex/SupportTool</returns>
        private string GetSolvofenProgramDataDirectory()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ObsaDex", "SupportTool");
        }

        /// <summary>
        /// Gets the name of a support config file for a given application
        /// </summary>
        /// <param name="application"></param>
        /// <returns>The string {application}.{config file extension} from the settings</returns>
        private string GetConfigFileNameForApp(string application)
        {
            // The configured extension is appended after a trailing dot. Snagit 2019 becomes
            // Snagit 2019 plus the configured extension, and * becomes the search pattern used by
            // GetPathsWithConfigFiles. A name that itself holds a dot is kept whole.
            return Path.ChangeExtension(application + ".", Properties.Product.Default.ConfigFileExtension);
        }

        /// <summary>
        /// Gets the Path to the first support config file found with a specific application
        /// if it exists
        /// </summary>
        /// <param name="application">application to search for (Ex Snagit 2019)</param>
        /// <returns> Path to found config file or null if none are found </returns>
        private string GetConfigFilePathForApp(string application)
        {
            // Matches by the file name, and the first match wins. Because the program
            // data folder is listed first, its file takes priority over a local copy. Returns null
            // when nothing matches.
            return GetPathsWithConfigFiles().Where(cf => string.Equals(Path.GetFileName(cf), GetConfigFileNameForApp(application), StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
        }

        /// <summary>
        /// Reads a support config file into a dictionary of strings
        /// </summary>
        /// <param name="configFilePath">path to the support config file</param>
        /// <returns>A Key-Value pair collection representing the config file</returns>
        private Dictionary<string, string> ReadConfigFile(string configFilePath)
        {
            Dictionary<string, string> configProperties;
            try
            {
                // A file holding JSON null deserializes to null and gets the same empty result as
                // malformed JSON. Only JSON errors are absorbed, so a missing or unreadable file
                // still throws.
                configProperties = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(configFilePath)) ?? throw new JsonException();
            }
            catch (JsonException)
            {
                configProperties = new Dictionary<string, string>();
            }

            return configProperties;
        }

        #endregion //Private Methods

        #region Public Methods

        /// <summary>
        /// Check whether or not a given support config file is supported by
        /// this version of Support Tool
        /// </summary>
        /// <param name="configFilePath">path to the config file to check</param>
        /// <returns>true if the file has a version key not newer than the supported version,
        /// false otherwise</returns>
        public bool IsConfigFileSupported(string configFilePath)
        {
            Dictionary<string, string> configProperties = ReadConfigFile(configFilePath);

            // The Version key must be present and parse, and it passes if it is not newer than
            // 1.0.0. So 0.9 and 1.0.0 pass, 1.0.1 and 2.0 fail, and a value that Version
            // cannot parse returns false.
            return configProperties.ContainsKey(_versionKey) && Version.TryParse(configProperties[_versionKey], out Version version) && version <= _supportedVersion;
        }

        /// <summary>
        /// Gets all the full paths of config files located in Program Data and Local Application Data
        /// </summary>
        /// <returns>IEnumerable of all paths that have a support config file in them</returns>
        private IEnumerable<string> GetPathsWithConfigFiles()
        {

            string localAppData = GetSolvofenLocalAppDataDirectory();
            string programDataDir = GetSolvofenProgramDataDirectory();

            // Order matters: program data entries come before local app data entries, and
            // GetConfigFilePathForApp relies on this when both folders hold a file for the same
            // app.
            string[] solvofenDataDirs = { programDataDir, localAppData };
            IEnumerable<string> pathsWithConfigFiles = Enumerable.Empty<string>();

            foreach (var dir in solvofenDataDirs)
            {
                if (Directory.Exists(dir))
                {
                    // Concat and EnumerateFiles are lazy, so the disk is read only when the result
                    // is enumerated, and every call scans again. Folders that do not exist are
                    // skipped.
                    pathsWithConfigFiles = pathsWithConfigFiles.Concat(Directory.EnumerateFiles(dir, GetConfigFileNameForApp("*"), SearchOption.AllDirectories));
                }
            }

            return pathsWithConfigFiles;
        }

        /// <summary>
        /// Gets all applications that have a valid and supported config file located
        /// in Program Data or Local Application Data
        /// </summary>
        /// <returns>List of applications to be added to the Supported Applications dropdown</returns>
        public List<string> GetAppsWithValidConfigFiles()
        {
            var supportedApps = new List<string>();

            foreach(var configFilePath in GetPathsWithConfigFiles())
            {
                if (IsConfigFileSupported(configFilePath))
                {
                    // The application name is the file name without its extension. An app with a
                    // file in both folders is listed twice.
                    supportedApps.Add(Path.GetFileNameWithoutExtension(configFilePath));
                }
            }

            return supportedApps;
        }

        /// <summary>
        /// Updates the product settings with data found in that application's
        /// support config file if it exists.
        /// </summary>
        /// <param name="selectedApplication">Selected application to be supported (Snagit 2019, Camtasia 2019, etc)</param>
        public void UpdateConfigProperties(string selectedApplication)
        {
            string configFilePath = GetConfigFilePathForApp(selectedApplication);
            // With no matching file the path is null and the read throws, so the name passed in
            // must come from GetAppsWithValidConfigFiles.
            Dictionary<string, string> configProperties = ReadConfigFile(configFilePath);
            foreach (var config in configProperties)
            {
                try
                {
                    // Keys are matched to Product setting names, so a CrashDumpPath key overrides
                    // the default dump folder. Keys with no such setting, for example Version,
                    // throw SettingsPropertyNotFoundException and are ignored.
                    Product.Default[config.Key] = config.Value;
                }
                catch (System.Configuration.SettingsPropertyNotFoundException)
                {

                }
            }

            // Saved once, after every key has been applied, through the settings provider.
            Product.Default.Save();
        }
        #endregion // Public Methods
    }
}
