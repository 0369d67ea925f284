using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace ExtraSteps.Tests
{
    public class UninstallPreviousVersionsTests : IDisposable
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
        private const string Code21_4_6 = "{D1F0EABC-806D-4672-B863-267555EA50F8}";
        private const string Code21_0_0 = "{9BB68E74-728C-49E8-8129-047192FA8E96}";

        private static readonly string BinDir = AppDomain.CurrentDomain.BaseDirectory;

        static UninstallPreviousVersionsTests()
        {
            // Mono's registry is file backed; this process and ExtraSteps share one folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "extrasteps-tests-" + Guid.NewGuid().ToString("N")));
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(UninstallKey + Code21_4_6, false);
            Registry.LocalMachine.DeleteSubKeyTree(UninstallKey + Code21_0_0, false);
        }

        private static void Install(string productCode, bool withUninstallString = true)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(UninstallKey + productCode))
            {
                key.SetValue(withUninstallString ? "UninstallString" : "DisplayName", "MsiExec.exe /X" + productCode);
                key.Flush();
            }
        }

        private static bool IsInstalled(string productCode)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(UninstallKey + productCode))
            {
                return key != null;
            }
        }

        private static int RunExtraSteps(string arg, bool msiexecOnPath)
        {
            var start = new ProcessStartInfo("mono", $"\"{Path.Combine(BinDir, "ExtraSteps.exe")}\" {arg}")
            {
                UseShellExecute = false,
                WorkingDirectory = Path.GetTempPath()
            };
            start.EnvironmentVariables["PATH"] = msiexecOnPath ? BinDir : Path.GetTempPath();
            using (var p = Process.Start(start))
            {
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        [Fact]
        public void NoPreviousVersion_ExitsZeroWithoutCallingMsiexec()
        {
            Assert.Equal(0, RunExtraSteps("ExtraStepsState=install", msiexecOnPath: false));
        }

        [Fact]
        public void TwoPreviousVersions_AreBothUninstalled()
        {
            Install(Code21_4_6);
            Install(Code21_0_0);

            Assert.Equal(0, RunExtraSteps("ExtraStepsState=install", msiexecOnPath: true));
            Assert.False(IsInstalled(Code21_4_6));
            Assert.False(IsInstalled(Code21_0_0));
        }

        [Fact]
        public void MsiexecMissing_ExitsOne()
        {
            Install(Code21_4_6);

            Assert.Equal(1, RunExtraSteps("ExtraStepsState=install", msiexecOnPath: false));
            Assert.True(IsInstalled(Code21_4_6));
        }

        [Fact]
        public void KeyWithoutUninstallString_IsLeftAlone()
        {
            Install(Code21_4_6, withUninstallString: false);

            Assert.Equal(0, RunExtraSteps("ExtraStepsState=install", msiexecOnPath: true));
            Assert.True(IsInstalled(Code21_4_6));
        }

        [Theory]
        [InlineData("ExtraStepsState=uninstall")]
        [InlineData("ExtraStepsState=repair")]
        public void OtherStates_UninstallNothing(string arg)
        {
            Install(Code21_4_6);

            Assert.Equal(0, RunExtraSteps(arg, msiexecOnPath: true));
            Assert.True(IsInstalled(Code21_4_6));
        }
    }
}
