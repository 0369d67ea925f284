using SnagitCommonDotNet.CyroTro;
using SnagitCommonDotNet.DynamicResources;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Registry;
using Xunit;

namespace SnagitCommonDotNet.Tests
{
    public class RegistryConfigTests
    {
        private static IRegistryConfig Registry => Env.Container.Resolve<IRegistryConfig>();

        [Fact]
        public void ValuesComeBackTypedWithTheirConfigItemDefaultsUntilSet()
        {
            Assert.True(Registry.GetValue(BoolItem.AllowSurvey));
            Assert.Equal(132, Registry.GetValue(IntItem.QuickEffectsGalleryHeight));

            Registry.SetValue(BoolItem.AllowOutputManager, false);
            Registry.SetValue(IntItem.QuickStylesHeight, 300);
            Registry.SetValue(StringItem.UserSettingsPath, Env.SettingsDir);

            Assert.False(Registry.GetValue(BoolItem.AllowOutputManager));
            Assert.Equal(300, Registry.GetValue(IntItem.QuickStylesHeight));
            Assert.Equal(Env.SettingsDir, Registry.GetValue(StringItem.UserSettingsPath));
            Assert.True(Registry.KeyExists(RegistryKeyPath.SnagitVersion, RegistryKeyRoot.HKLM));
        }

        [Fact]
        public void ReadOnlyItemsAreNeverWritten()
        {
            Registry.SetValue(IntItem.CaptureCount, 42);

            Assert.Equal(0, Registry.GetValue(IntItem.CaptureCount));
        }

        [Fact]
        public void FeatureSwitchesGoThroughTheHostControllerByTheirSwitchName()
        {
            var container = Env.Container;
            var manager = FeatureSwitchManager.Instance();
            Assert.NotNull(manager);

            container.Resolve<IFeatureSwitch>().SetFeatureSwitchEnabled(SwitchedFeature.FEATURE_DEBUG_MENU, true);

            Assert.True(Env.Host.Switches["DebugMenu"]);
            Assert.True(manager.IsFeatureEnabled(SwitchedFeature.FEATURE_DEBUG_MENU));
            Assert.False(manager.IsFeatureEnabled(SwitchedFeature.TOOLTIP_POPUP));
        }

        [Fact]
        public void ServerEnvironmentIsStoredInTheRegistryAndReachesTheAssetClient()
        {
            var environment = ServerEnvironment.Stage;
            var container = Env.Container;
            try
            {
                container.Resolve<IServerEnvironmentManager>().SetServerEnvironment(environment);

                Assert.Equal(environment, container.Resolve<IServerEnvironmentManager>().GetServerEnvironment());
                Assert.Equal((int)environment, Registry.GetValue(IntItem.ServerEnvironment));
                Assert.NotNull(container.Resolve<AssetClientWrapper>());
            }
            finally
            {
                container.Resolve<IServerEnvironmentManager>().SetServerEnvironment(ServerEnvironment.Live);
            }
        }
    }
}
