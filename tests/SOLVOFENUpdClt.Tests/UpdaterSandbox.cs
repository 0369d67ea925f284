using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Xml.Serialization;
using MeldaLia;
using ValneRa.Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SOLVOFENUpdClt.Tests
{
    /// <summary>
    /// Lays the updater out where ProductUpdateViewModel starts it, with its data under a temporary LOCALAPPDATA:
    /// the MockServer's data file and the installed products' settings files.
    /// </summary>
    internal static class UpdaterSandbox
    {
        public const string Product = "Test Product";
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "updater-tests-" + Guid.NewGuid().ToString("N"));

        static UpdaterSandbox()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "xdg"));
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Environment.CurrentDirectory = bin;

            // Mono has no CommonProgramFiles: the updater's path stays relative, "ObsaDex Shared\Updater\SOLVOFENUpdClt.exe".
            // Process.Start needs that literal file name; with MONO_IOMAP the folder form is looked at too.
            string updater = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"ObsaDex Shared\Updater\SOLVOFENUpdClt.exe");
            Directory.CreateDirectory(Path.Combine(bin, "ObsaDex Shared", "Updater"));
            foreach (string file in new[] { "SOLVOFENUpdClt.exe", "SOLVOFENUpdClt.exe.config" })
            {
                File.Copy(Path.Combine(bin, file), Path.Combine(bin, "ObsaDex Shared", "Updater", file), true);
                Run("install", "-m 755 \"" + file + "\" \"" + updater.Replace("SOLVOFENUpdClt.exe", file) + "\"");
            }

            string data = Directory.CreateDirectory(Path.Combine(Root, "data")).FullName;
            var table = new MockServer.DbTable();
            table.Records.Add(Record("1.0.0", "1.1.0", Installer(data, "setup_0.exe"), null));
            table.Records.Add(Record("2.0.0", "2.1.0", Installer(data, "setup.exe"), "0000000000000000000000000000000000000000"));
            table.Records.Add(Record("3.0.0", "3.1.0", Installer(data, "setup_112.exe"), null));
            table.Records.Add(Record("4.0.0", "5.0.0", String.Empty, String.Empty));
            table.Records.Add(Record("7.0.0", "7.1.0", new Uri(Path.Combine(data, "missing.exe")).AbsoluteUri, String.Empty));
            table.Records.Add(Record("8.0.0", "8.1.0", Installer(data, "update_0.exe"), null));
            table.Records.Add(Record("10.0.0", "10.1.0", Installer(data, "setup_0.exe"), null));
            foreach (string version in new[] { "0.1.0", "1.0.0", "2.0.0", "3.0.0", "4.0.0", "6.0.0", "7.0.0", "8.0.0", "9.0.0", "10.0.0", "10.1.0" })
            {
                File.WriteAllText(SettingFileHelper.GetSettingsFilePath(XmlType.ProductSetting, new KeyValuePair<string, string>(Product, version)),
                    "<ProductSetting><LanguageKey>ENU</LanguageKey><KeyType>Single User</KeyType><KeyVersion>0</KeyVersion><Bitness>32</Bitness>" +
                    "<ProgramExePath>" + Path.Combine(Root, "TestProduct.exe") + "</ProgramExePath></ProductSetting>");
            }

            var ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, string.Empty);
            using (var stream = File.Create(Path.Combine(SettingFileHelper.SettingsFolder, "updatedatasource.xml")))
            {
                new XmlSerializer(typeof(MockServer.DbTable)).Serialize(stream, table, ns);
            }
        }

        public static string LogPath => Path.Combine(SettingFileHelper.SettingsFolder, "Updater.log");

        public static KeyValuePair<string, string> Version(string version) => new KeyValuePair<string, string>(Product, version);

        public static void WaitForUpdater()
        {
            var waited = Stopwatch.StartNew();
            while (ProcessHelpers.IsRunning("SOLVOFENUpdClt.exe") && waited.Elapsed < TimeSpan.FromMinutes(2))
            {
                Thread.Sleep(200);
            }
        }

        static string Installer(string folder, string name)
        {
            string path = Path.Combine(folder, name);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Installer.exe"), path, true);
            return new Uri(path).AbsoluteUri;
        }

        static MockServer.DbRecord Record(string version, string next, string link, string hash)
        {
            if (hash == null)
            {
                using (var sha1 = SHA1.Create())
                {
                    hash = BitConverter.ToString(sha1.ComputeHash(File.ReadAllBytes(new Uri(link).LocalPath))).Replace("-", "");
                }
            }
            var os = Environment.OSVersion.Version;
            return new MockServer.DbRecord(Product, version, next, "ENU", "Single User", os.Major + "." + os.Minor, "x86", "32", "4.0",
                link, "http://127.0.0.1/info", hash, 0);
        }

        static void Run(string program, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
            }
        }
    }
}
