using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using SupportTool.Internet;
using SupportTool.Main;
using Xunit;

namespace SupportTool.Tests
{
    public class UploadTests
    {
        public static string DeadUrl()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port;
        }

        static string ZipName(string ticket) => $"{ticket}-ObsaDexSupport.zip";

        [Theory]
        [InlineData(false)] // sending not allowed: saved straight away
        [InlineData(true)]  // sending allowed but the token server is down: saved as the fallback
        public async Task SavesTheZipToTheDesktopWhenItIsNotSent(bool allowRemoteSend)
        {
            Env.Reset();
            Env.Set("AzureFuncUri", DeadUrl());
            var ticket = "5" + allowRemoteSend.GetHashCode();

            var vm = new UploadViewModel(new Manager("agent@example.com", ticket), allowRemoteSend);
            await Env.Until(() => !vm.ProcessRunning);

            Assert.Equal(Resources.SavedHeader, vm.ProgressHeaderText);
            Assert.Equal(string.Format(Resources.SavedMessage, ZipName(ticket)), vm.ProgressMessageText);
            Assert.True(File.Exists(Path.Combine(Env.Desktop, ZipName(ticket))));
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), ZipName(ticket))));

            var closing = new CancelEventArgs();
            vm.WindowClosing.Execute(closing);
            Assert.False(closing.Cancel);
            Assert.Equal(Resources.SavedHeader, vm.ProgressHeaderText);
        }

        // Holds the real manager at CollectFiles, or at SendFiles, until the test has pressed Cancel or closed the window.
        class GatedManager : IManager
        {
            readonly Manager _inner;
            readonly bool _atSend;
            public readonly ManualResetEventSlim Reached = new ManualResetEventSlim(), Release = new ManualResetEventSlim();
            public bool FailToCollect;
            public GatedManager(Manager inner, bool atSend = false) { _inner = inner; _atSend = atSend; }
            void Gate() { Reached.Set(); Release.Wait(); }
            public string Email => _inner.Email;
            public string TicketId => _inner.TicketId;
            public void CreateTempWorkspace() => _inner.CreateTempWorkspace();
            public void CollectFiles() { if (FailToCollect) throw new IOException("disk full"); if (!_atSend) Gate(); _inner.CollectFiles(); }
            public void ZipWorkspace() => _inner.ZipWorkspace();
            public SendResult SendFiles(ISender sender) { if (_atSend) Gate(); return _inner.SendFiles(sender); }
            public void CleanUp() => _inner.CleanUp();
        }

        static int Workspaces() => Directory.GetDirectories(Path.GetTempPath(), "SOLVOFEN_*").Length;

        [Theory]
        [InlineData(false, false)]
        [InlineData(true, false)]
        [InlineData(false, true)] // the cancelled send is neither retried nor saved to the desktop
        public async Task CancelStopsTheRunAndCleansUp(bool byClosingTheWindow, bool whileSending)
        {
            Env.Reset();
            Env.Set("SendApiHost", new Uri(DeadUrl()).Authority);
            Env.Set("SendApiScheme", "http");
            var before = Workspaces();
            var manager = new GatedManager(new Manager("agent@example.com", "6001"), whileSending);

            var vm = new UploadViewModel(manager, whileSending);
            manager.Reached.Wait(TimeSpan.FromSeconds(30));
            var closing = new CancelEventArgs();
            if (byClosingTheWindow)
                vm.WindowClosing.Execute(closing);
            else
                vm.CancelCommand.Execute(null);
            Assert.Equal(Resources.CancellingHeader, vm.ProgressHeaderText);
            Assert.True(vm.ProcessRunning);
            manager.Release.Set();
            await Env.Until(() => !vm.ProcessRunning);

            Assert.Equal(byClosingTheWindow, closing.Cancel);
            Assert.Equal(Resources.CancelledHeader, vm.ProgressHeaderText);
            Assert.Equal(Resources.CancelledMessage, vm.ProgressMessageText);
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), ZipName("6001"))));
            Assert.Empty(Directory.GetFiles(Env.Desktop));
            Assert.Equal(before, Workspaces());

            closing = new CancelEventArgs();
            vm.WindowClosing.Execute(closing);
            Assert.False(closing.Cancel);
        }

        [Fact]
        public async Task AFailingStepEndsTheRunAndCleansUp()
        {
            Env.Reset();
            var before = Workspaces();
            var manager = new GatedManager(new Manager("agent@example.com", "6002")) { FailToCollect = true };

            var vm = new UploadViewModel(manager, false);
            await Env.Until(() => !vm.ProcessRunning, 10);

            Assert.Equal(before, Workspaces());
            var closing = new CancelEventArgs();
            vm.WindowClosing.Execute(closing);
            Assert.False(closing.Cancel);
        }
    }
}
