using System;
using System.IO;
using System.Linq;
using SupportTool.Main;
using Xunit;

namespace SupportTool.Tests
{
    public class MainScreenTests
    {
        static void SetUp(bool serverUp, int allowSend)
        {
            Env.Reset();
            Env.AllowSend(allowSend);
            Env.Server.SupportAgents.Clear();
            Env.Server.SupportAgents["Zoe Miller"] = "zoe@example.com";
            Env.Server.SupportAgents["Adam Smith"] = "adam@example.com";
            Env.Set("AzureFuncUri", serverUp ? Env.Server.BaseUrl : UploadTests.DeadUrl());
            Env.WriteFile(Path.Combine(Env.LocalData, "Snagit 2019.tscsupport"), "{\"Version\":\"1.0.0\"}");
        }

        [Fact]
        public void ListsSupportedAppsAndAgentsAndPreselectsTheLaunchingApp()
        {
            SetUp(true, 1);
            // The launching program passes the app name on the command line: use an argument this process has.
            var launchedFor = Environment.GetCommandLineArgs().Skip(1).FirstOrDefault(a => a.Trim().Length > 0 && a.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && !a.Contains("."));
            var apps = new[] { "Snagit 2019", "Camtasia 2018" };
            if (launchedFor != null)
            {
                Env.WriteFile(Path.Combine(Env.LocalData, launchedFor + ".tscsupport"), "{\"Version\":\"1.0\"}");
                apps = apps.Concat(new[] { launchedFor }).ToArray();
            }
            Env.WriteFile(Path.Combine(Env.LocalData, "Camtasia", "Camtasia 2018.tscsupport"), "{\"Version\":\"0.9\",\"CrashDumpPath\":\"x\"}");
            Env.WriteFile(Path.Combine(Env.LocalData, "Newer 2030.tscsupport"), "{\"Version\":\"1.0.1\"}");
            Env.WriteFile(Path.Combine(Env.LocalData, "NoVersion.tscsupport"), "{\"CrashDumpPath\":\"x\"}");
            Env.WriteFile(Path.Combine(Env.LocalData, "Broken.tscsupport"), "not json");
            Env.WriteFile(Path.Combine(Env.LocalData, "Other 2019.json"), "{\"Version\":\"1.0.0\"}");

            var vm = new MainViewModel(new RegistryHelper(), new ConfigFileHelper());

            Assert.Equal(apps.OrderBy(a => a), vm.Applications.OrderBy(a => a));
            Assert.Equal(new[] { "Adam Smith", "Zoe Miller" }, vm.AgentNames);
            Assert.True(vm.AllowRemoteSend);
            Assert.Equal(Resources.Btn_SendText, vm.ActionButtonText);
            Assert.Equal(launchedFor, vm.SelectedApplication);
        }

        [Fact]
        public void SelectedAppsOwnConfigFileIsApplied()
        {
            SetUp(true, 1);
            Env.WriteFile(Path.Combine(Env.LocalData, "Camtasia 9.1.tscsupport"), "{\"Version\":\"1.0\",\"CrashDumpPath\":\"dumps 9.1\"}");
            var helper = new ConfigFileHelper();

            Assert.Contains("Camtasia 9.1", helper.GetAppsWithValidConfigFiles());
            helper.UpdateConfigProperties("Camtasia 9.1");
            Assert.Equal("dumps 9.1", SupportTool.Properties.Product.Default.CrashDumpPath);
        }

        [Theory]
        [InlineData(true, 1, "42", true, "Adam Smith", true, true)]
        [InlineData(true, 1, "42", true, null, true, false)]      // sending needs an agent
        [InlineData(true, 0, "42", true, null, false, true)]      // not allowed in the registry: saving needs none
        [InlineData(false, 1, "42", true, null, false, true)]     // agents function unreachable: no agents, save
        [InlineData(true, 1, " ", true, "Adam Smith", true, false)]
        [InlineData(true, 1, "42", false, "Adam Smith", true, false)]
        public void ActionNeedsConsentTicketAppAndAnAgentWhenSending(bool serverUp, int allowSend, string ticket, bool consent, string agent, bool remote, bool enabled)
        {
            SetUp(serverUp, allowSend);
            var vm = new MainViewModel(new RegistryHelper(), new ConfigFileHelper());

            vm.SelectedApplication = "Snagit 2019";
            vm.TicketId = ticket;
            vm.ConsentGiven = consent;
            vm.SelectedAgent = agent;

            Assert.Equal(remote, vm.AllowRemoteSend);
            Assert.Equal(serverUp ? 2 : 0, vm.AgentNames.Count);
            Assert.Equal(remote ? Resources.Btn_SendText : Resources.Btn_SaveText, vm.ActionButtonText);
            Assert.Equal(enabled, vm.ActionIsEnabled);
        }
    }
}
