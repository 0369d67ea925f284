using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MeldaLia
{
    /// <summary>
    /// The updater's files per product and version: the product's settings (written by its installer)
    /// and the update status.
    /// </summary>
    public static class SettingFileHelper
    {
        public static string SettingsFolder
        {
            get
            {
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"ObsaDex\Updater");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static string GetSettingsFilePath(XmlType type, KeyValuePair<string, string> productAndVersion)
        {
            var folder = Path.Combine(SettingsFolder, productAndVersion.Key);
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, productAndVersion.Value + "." + type + ".xml");
        }

        public static List<string> GetAllCurrentVersionsInstalledOfProduct(string productName)
        {
            var suffix = "." + XmlType.ProductSetting + ".xml";
            var folder = Path.Combine(SettingsFolder, productName);
            if (!Directory.Exists(folder))
            {
                return new List<string>();
            }
            return Directory.GetFiles(folder, "*" + suffix)
                .Select(file => Path.GetFileName(file))
                .Select(file => file.Substring(0, file.Length - suffix.Length))
                .ToList();
        }

        public static bool IsProductConfigured(KeyValuePair<string, string> productAndVersion)
        {
            return File.Exists(GetSettingsFilePath(XmlType.ProductSetting, productAndVersion));
        }
    }
}
