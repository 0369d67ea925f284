using System.IO;
using System.Linq;
using SupportTool.Main;
using Xunit;

namespace SupportTool.Tests
{
    public class RemoteSendTests
    {
        [Theory]
        [InlineData("adam@example.com")]
        [InlineData("adam+support@example.com")] // form-encoded, the plus sign reaches the agent
        public async System.Threading.Tasks.Task SendsTheZipThroughTheFileSendingApiAndNotifiesTheAgent(string email)
        {
            Env.Reset();
            var server = Env.Server;
            Env.Set("AzureFuncUri", server.BaseUrl);
            Env.Set("SendApiHost", "127.0.0.1:" + server.Port);
            Env.Set("SendApiScheme", "http");
            Env.Set("FeaturePath", Env.WriteFile(Path.Combine(Env.Root, "features.json"), "{}"));
            var before = Directory.Exists(server.SupportUploadFolder) ? Directory.GetDirectories(server.SupportUploadFolder) : new string[0];

            var vm = new UploadViewModel(new Manager(email, "7001"), true);
            await Env.Until(() => !vm.ProcessRunning);

            Assert.Equal(Resources.SentHeader, vm.ProgressHeaderText);
            Assert.Equal(Resources.SentMessage, vm.ProgressMessageText);
            var set = Assert.Single(Directory.GetDirectories(server.SupportUploadFolder).Except(before));
            Assert.Contains("features.json", Env.Entries(Path.Combine(set, "7001-ObsaDexSupport.zip")));
            Assert.Equal($"To: {email}\nSubject: SendThisFile upload ready for ticket #7001\n", File.ReadAllText(Path.Combine(set, "notification.txt")));
            Assert.Empty(Directory.GetFiles(Env.Desktop));
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "7001-ObsaDexSupport.zip")));
        }

        [Fact]
        public void ACancelledSendIsNotReportedAsSent()
        {
            Env.Reset();
            Env.Set("SendApiHost", "127.0.0.1:" + Env.Server.Port);
            Env.Set("SendApiScheme", "http");
            var sender = new Internet.Sender("7002", "adam@example.com", new System.Threading.CancellationToken(true));

            Assert.Equal(SendResult.Fail, sender.SendFiles(Env.WriteFile(Path.Combine(Env.Root, "7002.zip"), "zip")));
            Assert.Equal(Resources.SendingHeader, sender.StatusHeader);
        }
    }
}
