using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Win32;
using SupportTool.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SupportTool.Tests
{
    // Gives every test its own per-user folders (Mono reads them from the XDG variables), the
    // registry under a temp folder and the working folder that holds the dxdiag stand-in.
    static class Env
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "st-tests-" + Guid.NewGuid().ToString("N"));
        public static string Desktop => Path.Combine(Root, "Desktop");
        public static string LocalData => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ObsaDex");

        static Env()
        {
            Directory.CreateDirectory(Path.Combine(Root, "config"));
            File.WriteAllText(Path.Combine(Root, "config", "user-dirs.dirs"), $"XDG_DESKTOP_DIR=\"{Desktop}\"\n");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { Directory.Delete(Root, true); } catch (Exception) { } };
        }

        static CloudServer.CloudServer _server;

        // The stand-in for the agents function, the token proxy and the file-sending API.
        public static CloudServer.CloudServer Server
        {
            get
            {
                if (_server != null) return _server;
                var port = new Uri(UploadTests.DeadUrl()).Port;
                _server = new CloudServer.CloudServer(port) { SupportUploadFolder = Path.Combine(Root, "uploads") };
                _server.Start();
                return _server;
            }
        }

        public static void Reset()
        {
            foreach (var dir in new[] { Desktop, LocalData })
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(Desktop);
            Directory.CreateDirectory(LocalData);
        }

        public static void AllowSend(int value)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ObsaDex\SupportTool"))
                key.SetValue("AllowSend", value, RegistryValueKind.DWord);
        }

        public static void Set(string name, string value) => Product.Default[name] = value;

        public static string WriteFile(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public static async Task Until(Func<bool> done, int seconds = 60)
        {
            for (var end = DateTime.UtcNow.AddSeconds(seconds); !done(); await Task.Delay(50))
                if (DateTime.UtcNow > end) throw new TimeoutException();
        }

        public static string[] Entries(string zip)
        {
            using (var archive = System.IO.Compression.ZipFile.OpenRead(zip))
                return archive.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }
    }
}
