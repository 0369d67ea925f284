using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using MeldaLia;
using Xunit;

namespace SOLVOFENUpdClt.Tests
{
    public class UpdaterTests
    {
        const string Product = UpdaterSandbox.Product;

        [Fact]
        public void StatusFile_SavesReadsBackAndRaisesCurrentStatusOnChange()
        {
            using (var writer = new ProductUpdateViewModel(UpdaterSandbox.Version("0.1.0")))
            {
                writer.CurrentStatus = StatusValue.DownloadComplete;
                writer.Message = "Ready To Install";
                writer.NextVersion = "0.2.0";
                writer.DownloadUrl = new Uri("http://127.0.0.1/setup.exe");
                writer.RetryCount = 2;
                writer.SaveToSettingsFile();

                using (var reader = new ProductUpdateViewModel(UpdaterSandbox.Version("0.1.0")))
                using (var changed = new ManualResetEventSlim())
                {
                    Assert.Equal(StatusValue.DownloadComplete, reader.CurrentStatus);
                    Assert.Equal("Ready To Install", reader.Message);
                    Assert.Equal("0.2.0", reader.NextVersion);
                    Assert.Equal(new Uri("http://127.0.0.1/setup.exe"), reader.DownloadUrl);
                    Assert.Equal(2, reader.RetryCount);

                    string property = null;
                    reader.PropertyChanged += (sender, e) => { property = e.PropertyName; changed.Set(); };
                    writer.CurrentStatus = StatusValue.InstallFailed;
                    writer.SaveToSettingsFile();

                    Assert.True(changed.Wait(TimeSpan.FromSeconds(20)));
                    Assert.Equal("CurrentStatus", property);
                    Assert.Equal(StatusValue.InstallFailed, reader.CurrentStatus);
                }
            }
        }

        [Theory]
        [InlineData("1.0.0", false, true)]
        [InlineData("9.0.0", false, false)]
        [InlineData("1.0.0", true, true)]
        [InlineData("4.0.0", true, false)]
        public void UpdateCheck_AsksTheUpdaterForANewerOrSameMajorVersion(string version, bool sameMajor, bool expected)
        {
            using (var viewModel = new ProductUpdateViewModel(UpdaterSandbox.Version(version)))
            {
                UpdaterSandbox.WaitForUpdater();
                Assert.Equal(expected, sameMajor ? viewModel.IsSameMajorAvailable(Product, version) : viewModel.IsNewVersionAvailable(Product, version));
            }
        }

        [Fact]
        public void LaunchUpdaterWithInstall_ChecksDownloadsVerifiesAndInstalls()
        {
            long logStart = File.Exists(UpdaterSandbox.LogPath) ? new FileInfo(UpdaterSandbox.LogPath).Length : 0;
            var update = Launch("1.0.0", true);

            Assert.Equal(StatusValue.Idle, update.CurrentStatus);
            Assert.Equal("Installed", update.Message);
            Assert.Equal("1.1.0", update.NextVersion);
            Assert.Equal("SOLVOFEN_INSTALLEDVIAUPDATER=1 /q /norestart", File.ReadAllText(update.LocalFilePath + ".args"));

            string log;
            using (var stream = new FileStream(UpdaterSandbox.LogPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Position = logStart;
                log = new StreamReader(stream).ReadToEnd();
            }
            var order = new[] { StatusValue.CheckingTimeSpanPassed, StatusValue.DownloadTimeSpanPassed, StatusValue.VerifyTimeSpanPassed, StatusValue.InstallTimeSpanPassed, StatusValue.InstallComplete }
                .Select(status => log.IndexOf("UpdateSettingsFile: status: " + status + ";", StringComparison.Ordinal)).ToList();
            Assert.DoesNotContain(-1, order);
            Assert.Equal(order.OrderBy(index => index), order);
        }

        [Theory]
        [InlineData("9.0.0", StatusValue.Idle, "Up To Date")]
        [InlineData("10.0.0", StatusValue.Idle, "Up To Date")]
        [InlineData("4.0.0", StatusValue.Idle, "New Version Available")]
        [InlineData("2.0.0", StatusValue.VerifyFailed, "Hash mismatch")]
        [InlineData("3.0.0", StatusValue.InstallFailed, "Failed with 112")]
        [InlineData("7.0.0", StatusValue.DownloadFailed, "")]
        public void LaunchUpdaterWithInstall_StopsWithTheStepsStatusAndMessage(string version, StatusValue expected, string message)
        {
            var update = Launch(version, true);

            Assert.Equal(expected, update.CurrentStatus);
            Assert.StartsWith(message, update.Message);
            Assert.NotEmpty(update.Message);
        }

        [Fact]
        public void LaunchUpdater_WithoutInstallWaitsReadyToInstall_AndALaterInstallRunsFromThere()
        {
            var update = Launch("8.0.0", false);
            Assert.Equal(StatusValue.DownloadComplete, update.CurrentStatus);
            Assert.Equal("Ready To Install", update.Message);
            Assert.False(File.Exists(update.LocalFilePath + ".args"));

            update = Launch("8.0.0", true);
            Assert.Equal(StatusValue.Idle, update.CurrentStatus);
            Assert.Equal("Installed", update.Message);
            Assert.True(File.Exists(update.LocalFilePath + ".args"));
        }

        [Fact]
        public void ResetErrors_PutsAFailedStatusBackToIdle()
        {
            using (var viewModel = new ProductUpdateViewModel(UpdaterSandbox.Version("6.0.0")))
            {
                viewModel.CurrentStatus = StatusValue.InstallFailed;
                viewModel.Message = "Failed with 1";
                viewModel.RetryCount = 3;
                viewModel.SaveToSettingsFile();

                UpdaterSandbox.WaitForUpdater();
                viewModel.ResetErrors(Product, "6.0.0");
                UpdaterSandbox.WaitForUpdater();
            }

            using (var viewModel = new ProductUpdateViewModel(UpdaterSandbox.Version("6.0.0")))
            {
                Assert.Equal(StatusValue.Idle, viewModel.CurrentStatus);
                Assert.Equal(String.Empty, viewModel.Message ?? String.Empty);
                Assert.Equal(0, viewModel.RetryCount);
            }
        }

        static ProductUpdateViewModel Launch(string version, bool install)
        {
            using (var viewModel = new ProductUpdateViewModel(UpdaterSandbox.Version(version)))
            {
                UpdaterSandbox.WaitForUpdater();
                string message = viewModel.Message;
                viewModel.LaunchUpdater(Product, version, install);
                Assert.Equal(message, viewModel.Message);
                UpdaterSandbox.WaitForUpdater();
            }
            return new ProductUpdateViewModel(UpdaterSandbox.Version(version));
        }
    }
}
