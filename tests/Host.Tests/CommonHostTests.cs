using System;
using System.IO;
using Microsoft.Win32;
using ObsaDex.ExtensibilityFramework.Plugins;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Survey.Model;
using SnagitCommonDotNet.Survey.Utils;
using Xunit;

namespace Host.Tests
{
    [CollectionDefinition("host", DisableParallelization = true)]
    public class HostCollection
    {
    }

    [Collection("host")]
    public class CommonHostTests
    {
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "host-tests-" + Guid.NewGuid().ToString("N"));

        static CommonHostTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
        }

        [Fact]
        public void Registry_ValuesSetByTheHostCreateTheKeyAndAreReadBack()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\ObsaDex\SnagIt\21", false);
            var registry = CommonHost.Start().Get<IRegistryConfig>();
            Assert.False(registry.KeyExists(RegistryKeyPath.SnagitVersion, RegistryKeyRoot.HKCU));
            Assert.Equal(253, registry.GetValue(IntItem.QuickStylesHeight));

            registry.SetValue(IntItem.QuickStylesHeight, 300);
            registry.SetValue(BoolItem.DefaultOutputsInstalled, true);
            registry.SetValue(StringItem.RevulyticsURL, "http://127.0.0.1/");
            registry.SetValue(IntItem.CaptureCount, 5);

            Assert.True(registry.KeyExists(RegistryKeyPath.SnagitVersion, RegistryKeyRoot.HKCU));
            Assert.Equal(300, registry.GetValue(IntItem.QuickStylesHeight));
            Assert.True(registry.GetValue(BoolItem.DefaultOutputsInstalled));
            Assert.Equal("http://127.0.0.1/", registry.GetValue(StringItem.RevulyticsURL));
            Assert.Equal(0, registry.GetValue(IntItem.CaptureCount));
        }

        [Fact]
        public void FeatureSwitches_AreKeptByTheHostController()
        {
            var host = CommonHost.Start();
            var switches = host.Get<IFeatureSwitch>();
            Assert.False(switches.IsFeatureEnabled(SwitchedFeature.FEATURE_DEBUG_MENU));

            switches.SetFeatureSwitchEnabled(SwitchedFeature.FEATURE_DEBUG_MENU, true);

            Assert.True(switches.IsFeatureEnabled(SwitchedFeature.FEATURE_DEBUG_MENU));
            Assert.True(host.FeatureSwitches.IsFeatureEnabled("DebugMenu"));
            Assert.False(switches.IsFeatureEnabled(SwitchedFeature.TOOLTIP_POPUP));
        }

        [Fact]
        public void SignIn_RaisesThePluginEventAndSendsLocalSurveyAnswersToTheHost()
        {
            var host = CommonHost.Start();
            var signedIn = false;
            host.Get<ISignInContext<OAuthAuthenticationInfo>>().UserSignedIn += (s, e) => signedIn = true;
            host.Get<ILocalSettings>().SaveAnswer(new SurveyAnswer
            {
                SurveyId = "role", QuestionText = "Role?", AnswerText = "Teacher",
                UserAnalyticsQuestionId = "cp12", UserAnalyticsAnswerText = "teacher",
                SendToApiServer = true, SaveState = AnswerSaveState.SavedLocally,
            });

            host.Get<ISignInContextInterop>().OnSignedIn();
            host.Get<IIdentitySignInContextInterop>().OnSignedIn();

            Assert.True(signedIn);
            Assert.Equal("teacher", host.Trackerbird.CustomProperties[12]);
            Assert.Equal(new[] { "role: Role? = Teacher" }, host.IdentityWrapper.SurveyAnswers);
            Assert.False(host.Get<IIdentitySignInContextInterop>().IsSurveyInProgress());
        }

        [Fact]
        public void FirstRun_WithSurveysTurnedOffByTheInstaller_ShowsNoSurvey()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\ObsaDex\SnagIt\21"))
            {
                key.SetValue("AllowSurvey", 0, RegistryValueKind.DWord);
            }
            var context = CommonHost.Start().Get<IIdentitySignInContextInterop>();

            context.OnFirstRun(false);
            context.OnTrialWelcomeComplete(true);

            Assert.False(context.IsSurveyInProgress());
        }
    }
}
