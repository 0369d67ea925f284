using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using SnagitCommonDotNet.Utilities;

namespace MeldaLia
{
    /// <summary>
    /// An installed product as its settings file (SettingFileHelper, XmlType.ProductSetting) describes it:
    /// &lt;ProductSetting&gt; with LanguageKey, KeyType, KeyVersion, Bitness, RestartProductAfterUpdate and
    /// one ProgramExePath per program.
    /// </summary>
    public class ProductSettingViewModel
    {
        public ProductSettingViewModel(KeyValuePair<string, string> productAndVersion)
        {
            ProductName = productAndVersion.Key;
            CurrentVersion = productAndVersion.Value;

            var doc = new XmlDocument();
            doc.PreventXXE();
            using (var stream = File.OpenRead(SettingFileHelper.GetSettingsFilePath(XmlType.ProductSetting, productAndVersion)))
            using (var reader = PreventXXEUtils.CreatePreventXXEXmlReaderFromStream(stream))
            {
                doc.Load(reader);
            }
            var root = doc.DocumentElement;
            LanguageKey = root["LanguageKey"]?.InnerText;
            KeyType = root["KeyType"]?.InnerText;
            KeyVersion = Int32.Parse(root["KeyVersion"]?.InnerText ?? "0");
            Bitness = root["Bitness"]?.InnerText;
            RestartProductAfterUpdate = root["RestartProductAfterUpdate"]?.InnerText;
            ProgramExePaths = root.SelectNodes("ProgramExePath").Cast<XmlNode>().Select(node => node.InnerText).ToList();
        }

        public string ProductName { get; private set; }
        public string CurrentVersion { get; private set; }
        public string LanguageKey { get; private set; }
        public string KeyType { get; private set; }
        public int KeyVersion { get; private set; }
        public string Bitness { get; private set; }
        public string RestartProductAfterUpdate { get; private set; }
        public IEnumerable<string> ProgramExePaths { get; private set; }

        public bool IsProductRunning()
        {
            return ProgramExePaths.Any(ProcessHelpers.IsRunning);
        }
    }
}
