/*
 * Finds the newest Camtasia install by scanning version-named subkeys of its HKLM key in both the
 * 32-bit and 64-bit registry views. It keeps the highest InstallVer and that entry's InstallExe.
 * The constructor does all the reading, and ExeLocation and the version check answer from that
 * cached result.
 */
using System;
using System.Linq;
using Microsoft.Win32;

namespace Camtasia
{
    /// <summary>
    /// Provides information about whether Camtasia is installed and allows checking for version
    /// to ensure compatibility
    /// </summary>
    internal class CamtasiaInfo
    {
        private Version _highestCamtasiaVersion = new Version();
        private bool _installed = false;
        public string ExeLocation { get; private set; }

        private const string CamtasiaKeyName = "Software\\\\ObsaDex\\\\" + "Camtasia Studio";

        public CamtasiaInfo()
        {
            // Both views feed one running maximum, so the newer version wins whichever view holds
            // it.
            ReadRegistryForInstallationOptions(RegistryView.Registry32);
            ReadRegistryForInstallationOptions(RegistryView.Registry64);
        }

        private void ReadRegistryForInstallationOptions(RegistryView bitness)
        {
            using (var regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, bitness).OpenSubKey(CamtasiaKeyName,
                RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey))
            {
                if (regKey == null)
                {
                    return;
                }

                foreach (var key in regKey.GetSubKeyNames())
                {
                    // Only subkeys named with digits and dots are treated as version entries.
                    if (key.All(c => char.IsDigit(c) || c == '.'))
                    {
                        using (var versionKey = regKey.OpenSubKey(key))
                        {
                            if (versionKey == null)
                            {
                                continue;
                            }

                            var versionString = (string)versionKey.GetValue("InstallVer");
                            // A missing or empty InstallVer leaves 0.0, which never beats the
                            // starting 0.0, so that entry is skipped.
                            Version installedVersion = new Version();
                            if (!string.IsNullOrEmpty(versionString))
                            {
                                Version.TryParse(versionString, out installedVersion);
                            }

                            // We scan each reg folder to find the highest version, so that we always find the newest install
                            if (_highestCamtasiaVersion < installedVersion)
                            {
                                _highestCamtasiaVersion = installedVersion;
                                ExeLocation = (string)versionKey.GetValue("InstallExe");
                                _installed = !string.IsNullOrEmpty(ExeLocation);
                            }

                            // This flag is true only while the newest entry read so far supplies
                            // an exe path.
                            if (!string.IsNullOrEmpty(ExeLocation))
                            {
                                _installed = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Allows you to test if the currently installed Camtasia version has the given feature. This allows
        /// your plugin to be compatible with multiple Camtasia versions
        /// </summary>
        /// <param name="minVersion">The minimum version which has all your required features</param>
        /// <returns>True if your feature is available in the installed version of Camtasia</returns>
        public bool InstalledVersionIsAtLeastThisVersion(Version minVersion)
        {
            // Version compares part by part, and a missing part ranks lower: an InstallVer of 6.0
            // fails a 6.0.3 check, while 6.1 passes.
            return _installed && _highestCamtasiaVersion >= minVersion;
        }
    }
}
