using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace ObsaDex.Win32.Tests
{
    public class RegistryHelperTests : IDisposable
    {
        private const string TestKey = @"Software\ObsaDexWin32Tests";
        private readonly RegistryKey _key;

        static RegistryHelperTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "win32-tests-" + Guid.NewGuid().ToString("N")));
        }

        public RegistryHelperTests()
        {
            _key = Registry.CurrentUser.CreateSubKey(TestKey);
        }

        public void Dispose()
        {
            _key.Dispose();
            Registry.CurrentUser.DeleteSubKeyTree(TestKey, false);
        }

        [Fact]
        public void DoubleValue_RoundTripsUnderCommaDecimalCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                RegistryHelper.SetDoubleValue(_key, "Scale", 2.5);

                Assert.Equal("2.5", _key.GetValue("Scale"));
                Assert.Equal(2.5, RegistryHelper.GetDoubleValue(_key, "Scale", 1.0));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void IntValue_RoundTripsAsDWord()
        {
            RegistryHelper.SetIntValue(_key, "Count", 7);

            Assert.Equal(RegistryValueKind.DWord, _key.GetValueKind("Count"));
            Assert.Equal(7, RegistryHelper.GetIntValue(_key, "Count", 0));
        }

        [Fact]
        public void MissingKeyOrValue_GivesDefault()
        {
            Assert.Equal(1.5, RegistryHelper.GetDoubleValue(null, "Scale", 1.5));
            Assert.Equal(3, RegistryHelper.GetIntValue(null, "Count", 3));
            Assert.Equal(1.5, RegistryHelper.GetDoubleValue(_key, "Missing", 1.5));
            Assert.Equal(3, RegistryHelper.GetIntValue(_key, "Missing", 3));
        }

        [Fact]
        public void ValueOfOtherKind_GivesDefault()
        {
            RegistryHelper.SetValue(_key, "Text", "not a number");

            Assert.Equal(1.5, RegistryHelper.GetDoubleValue(_key, "Text", 1.5));
            Assert.Equal(3, RegistryHelper.GetIntValue(_key, "Text", 3));
        }
    }
}
