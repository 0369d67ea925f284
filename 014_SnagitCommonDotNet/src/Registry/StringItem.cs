using Microsoft.Win32;
using System;
using System.Linq;

namespace SnagitCommonDotNet.Registry
{
    public enum StringItem
    {
        /// <summary>
        /// (MACHINE) Top level folder containing Snagit accessories (research, tracking, etc)
        /// </summary>
        [ConfigItem("AccessoryInstallPath", RegistryValueKind.String, "", RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
        AccessoryInstallPath,

        /// <summary>
        /// (MACHINE) Where the Snagit folder is created.  This can display an absolute path that is Machine specific.
        /// </summary>
        [ConfigItem("AppDataPath", RegistryValueKind.String, "", RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion, false)]
        UserSettingsPath,

        /// <summary>
        /// The directory where revulytics will load its configuration file from.
        /// </summary>
        [ConfigItem("RevulyticsConfigPath", RegistryValueKind.String, "", RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        RevulyticsConfigPath,

        /// <summary>
        /// The Revulytics product ID reported in the analytics.
        /// </summary>
        [ConfigItem("RevulyticsProductID", RegistryValueKind.String, "", RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        RevulyticsProductID,

        /// <summary>
        /// The URL Revulytics will send it's data to.
        /// </summary>
        [ConfigItem("RevulyticsURL", RegistryValueKind.String, "", RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        RevulyticsURL,

        /// <summary>
        /// The AES key used to encrypt the revulytics data.  This key must match the value on our revulytics server.
        /// </summary>
        [ConfigItem("RevulyticsAesKey", RegistryValueKind.String, "", RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, false)]
        RevulyticsAesKey
    }
}
