using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using DynamicResources;
using Newtonsoft.Json;
using ObsaDex.CloudServices.Api.Clients.AssetService;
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

        [Fact]
        public void DynamicResources_DownloadedFromTheCloudAreServedOnTheNextStart()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var server = new CloudServer.CloudServer(port))
            using (var http = new HttpClient())
            {
                server.AddClient("publisher", "s3cret");
                server.Start();
                var publisher = new AssetClient(new AssetConfig(server.BaseUrl + "/", "publisher", "s3cret", null, server.BaseUrl, "solvofen.asset.modify"), http);
                publisher.CreateCollectionAsync("resources_snagit_win", "Resources", "Strings").Wait();
                var strings = new ResourceCollection
                {
                    Timestamp = new DateTime(2026, 5, 1),
                    Resources = new List<Resource> { new Resource { ResourceId = "greeting", DefaultCulture = new CultureInfo("en-US"), Translations = { ["en-US"] = "Hello" } } },
                };
                publisher.CreateAssetAsync("resources_snagit_win", "21.0", DateTime.Today, DateTime.Today.AddDays(30), JsonConvert.SerializeObject(strings)).Wait();
                Environment.SetEnvironmentVariable("OBSADEX_CLOUD_URL", server.BaseUrl + "/");
                var console = Console.Out;
                var output = new StringWriter();
                Console.SetOut(output);
                try
                {
                    Assert.Equal(0, Program.DynamicResourcesCommand(new[] { "dynres-download" }));
                    Program.DynamicResourcesCommand(new[] { "dynres-get", "greeting" });
                    Program.DynamicResourcesCommand(new[] { "dynres-get", "farewell" });
                }
                finally
                {
                    Console.SetOut(console);
                    Environment.SetEnvironmentVariable("OBSADEX_CLOUD_URL", null);
                }

                Assert.EndsWith("Hello" + Environment.NewLine + "(none)" + Environment.NewLine, output.ToString());
            }
        }
    }
}
