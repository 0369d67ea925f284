using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using ObsaDex.DependencyInjection;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Outputs.Updater;
using SnagitCommonDotNet.Utilities;
using Xunit;

namespace Outputs.Tests
{
    public class OutputInstallerTests : IDisposable
    {
        private const string CamtasiaId = "{293600C7-E7B6-4f06-9329-D8522A33C7E8}";
        private const string HostKey = @"Software\ObsaDex\SnagIt\21";
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "outputs-tests-" + Guid.NewGuid().ToString("N"));
        private static readonly string Package = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Camtasia.tscplugin");
        private readonly HostOutputController _host = new HostOutputController();
        private readonly IOutputInstaller _installer;
        private readonly IThreadSafeFeatureProvider _provider;
        private readonly ISnagitPaths _paths;

        static OutputInstallerTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "roaming"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "local"));
        }

        public OutputInstallerTests()
        {
            DependencyInjection.Initialize();
            var container = Dependency.DependencyContainer;
            container.RegisterInstance<IOutputController>(_host);
            container.RegisterInstance<IRedirect>(_host);
            container.RegisterInstance<ISignInContextController>(_host);
            container.RegisterInstance<IAppUtilsController>(_host);
            container.RegisterInstance<IFeatureSwitchController>(_host);
            _installer = container.Resolve<IOutputInstaller>();
            _provider = container.Resolve<IThreadSafeFeatureProvider>();
            _paths = container.Resolve<ISnagitPaths>();
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(HostKey, false);
            if (Directory.Exists(_paths.UserSettingsDirectory))
            {
                Directory.Delete(_paths.UserSettingsDirectory, true);
            }
        }

        [Fact]
        public void InstalledPackage_IsLoadedAndListedWithItsPreferencesFolder()
        {
            ZipFile.ExtractToDirectory(Package, Path.Combine(_paths.OutputInstallDirectory, CamtasiaId));
            var added = new ManualResetEventSlim();
            _provider.ModulesAdded += (s, e) => added.Set();

            _installer.LoadInstalledOutput(CamtasiaId);

            Assert.True(added.Wait(30000));
            var output = _provider.GetModules<ObsaDexOutput>().Single();
            Assert.Equal(CamtasiaId, output.PluginId);
            Assert.Equal("Send to Camtasia", output.Name);
            Assert.True(Directory.Exists(Path.Combine(_paths.AppDataRoamingSnagitDirectory, "Preferences", "Output", CamtasiaId, CamtasiaId)));
        }

        [Theory]
        [InlineData(true, ".tscplugin")]
        [InlineData(false, ".tscplugin")]
        [InlineData(false, ".TSCPLUGIN")] // the extension's case doesn't matter
        public void BadPackage_IsRefusedAndNothingIsInstalled(bool zipWithoutSdk, string extension)
        {
            var bad = Path.Combine(Root, Guid.NewGuid().ToString("N") + extension);
            if (zipWithoutSdk)
            {
                using (var source = ZipFile.OpenRead(Package))
                using (var zip = ZipFile.Open(bad, ZipArchiveMode.Create))
                using (var from = source.GetEntry("Camtasia.dll").Open())
                using (var to = zip.CreateEntry("Camtasia.dll").Open())
                {
                    from.CopyTo(to);
                }
            }
            else
            {
                File.WriteAllText(bad, "not a zip");
            }

            var done = new ManualResetEventSlim();
            _installer.InstallationComplete += (s, e) => done.Set();

            _installer.InstallOutput(bad, false);

            Assert.True(done.Wait(30000));
            Assert.False(Directory.Exists(Path.Combine(_paths.OutputInstallDirectory, CamtasiaId)));
            Assert.Empty(_host.Installed);
        }

        [Fact]
        public void PendingOperations_AtStartRemoveUninstalledAndMoveInQueuedInstalls()
        {
            var outputs = _paths.OutputInstallDirectory;
            var old = Path.Combine(outputs, CamtasiaId);
            Directory.CreateDirectory(old);
            File.WriteAllText(Path.Combine(old, "old.dll"), "");
            File.WriteAllText(Path.Combine(old, "pending.delete"), "");
            Directory.CreateDirectory(Path.Combine(outputs, "{other}"));
            var queued = Path.Combine(outputs, "PendingInstall", CamtasiaId);
            ZipFile.ExtractToDirectory(Package, queued);
            File.WriteAllText(Path.Combine(queued, "pending.install"), "");

            _installer.DoPendingOutputOperations();

            Assert.True(File.Exists(Path.Combine(old, "Camtasia.dll")));
            Assert.False(File.Exists(Path.Combine(old, "old.dll")));
            Assert.False(File.Exists(Path.Combine(old, "pending.install")));
            Assert.False(Directory.Exists(Path.Combine(outputs, "PendingInstall")));
            Assert.True(Directory.Exists(Path.Combine(outputs, "{other}")));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void UninstallAll_RemovesThisVersionsOutputsAndTheRootWhenNothingElseIsLeft(bool otherVersionInstalled)
        {
            ZipFile.ExtractToDirectory(Package, Path.Combine(_paths.OutputInstallDirectory, CamtasiaId));
            if (otherVersionInstalled)
            {
                Directory.CreateDirectory(Path.Combine(_paths.OutputInstallRootDirectory, "20"));
            }

            _installer.UninstallOutputs();

            Assert.False(Directory.Exists(_paths.OutputInstallDirectory));
            Assert.Equal(otherVersionInstalled, Directory.Exists(_paths.OutputInstallRootDirectory));
        }

        [Fact]
        public async Task Update_IsBlockedWhenTheRegistrySaysNoAutoUpdate()
        {
            var updater = Dependency.DependencyContainer.Resolve<IOutputUpdater>();
            Assert.True(updater.CanUpdateOutputs());
            using (var key = Registry.LocalMachine.CreateSubKey(HostKey))
            {
                key.SetValue("NoAutoUpdateSupport", 1, RegistryValueKind.DWord);
            }

            var info = new UpdateInfo { CurrentUpdateState = UpdateState.Available };
            await updater.UpdateOutputAsync(info);

            Assert.False(updater.CanUpdateOutputs());
            Assert.Equal(UpdateState.Available, info.CurrentUpdateState);
        }

        private sealed class UpdateInfo : IOutputUpdateInfo
        {
            public string PluginId => CamtasiaId;

            public Version CurrentVersion => new Version(1, 0);

            public Version LatestAvailableVersion { get; set; }

            public UpdateState CurrentUpdateState { get; set; }
        }
    }
}
