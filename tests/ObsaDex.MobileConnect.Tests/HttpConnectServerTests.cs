using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using ObsaDex.MobileConnect;
using ObsaDex.MobileConnect.HttpServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObsaDex.MobileConnect.Tests
{
    public sealed class HttpConnectServerTests : IDisposable
    {
        private const string AppId = "test-app";
        private readonly HttpConnectServer _server = new HttpConnectServer(AppId, "My PC", 1024) { ListenAddress = IPAddress.Loopback };
        private readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        private readonly string _uploadDir = Path.Combine(Path.GetTempPath(), "mc-" + Guid.NewGuid().ToString("N"));
        private readonly int _port;

        public HttpConnectServerTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            _port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server.TransferStarted += (s, e) => e.FileDirectoryPath = _uploadDir;
            _server.Listen(_port);
        }

        public void Dispose()
        {
            _server.Dispose();
            _client.Dispose();
            if (Directory.Exists(_uploadDir))
                Directory.Delete(_uploadDir, true);
        }

        private string Url(string path) => $"http://127.0.0.1:{_port}/solvofen/{path}";

        private static string Sign(string key, string timestamp)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(timestamp)));
        }

        private HttpResponseMessage Send(HttpMethod method, string path, HttpContent content = null, string key = AppId, int skewSeconds = 0)
        {
            var request = new HttpRequestMessage(method, Url(path)) { Content = content };
            request.Headers.ConnectionClose = true;
            if (key != null)
            {
                var ts = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + skewSeconds).ToString();
                request.Headers.Add(HttpAuthFilterAttribute.TimestampHeader, ts);
                request.Headers.Add(HttpAuthFilterAttribute.SignatureHeader, Sign(key, ts));
            }
            return _client.SendAsync(request).Result;
        }

        private HttpResponseMessage Upload(string rawFileName, byte[] data)
        {
            var content = new ByteArrayContent(data);
            content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
            content.Headers.TryAddWithoutValidation("Content-Disposition", "attachment; filename=" + rawFileName);
            return Send(HttpMethod.Post, "v1/files", content);
        }

        [Fact]
        public void Listen_ServesUntilClosed()
        {
            Assert.EndsWith(":" + _port, _server.GetConnectionData());
            Assert.Equal(HttpStatusCode.OK, _client.GetAsync(Url("version")).Result.StatusCode);

            _server.Close();

            var ex = Assert.Throws<AggregateException>(() => _client.GetAsync(Url("version")).Result);
            Assert.IsType<HttpRequestException>(ex.InnerException);
        }

        [Fact]
        public void Version_IsOpenAndGivesCurrentAndMinimum()
        {
            var response = _client.GetAsync(Url("version")).Result;

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("{\"Current\":1,\"Minimum\":1}", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void Info_SignedGivesServerModel()
        {
            _server.SetFriendlyName("Renamed");
            _server.SetMaxImageDimension(640);

            var response = Send(HttpMethod.Get, "v1/info");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var json = response.Content.ReadAsStringAsync().Result;
            Assert.Contains("\"FriendlyName\":\"Renamed\"", json);
            Assert.Contains("\"SupportedApplications\":[\"test-app\"]", json);
            Assert.Contains("\"MaximumImageDimension\":640", json);
            Assert.Contains("\"Platform\":\"win\"", json);
        }

        [Theory]
        [InlineData(null, 0)]
        [InlineData("other-app", 0)]
        [InlineData(AppId, -600)]
        public void SignedRoutes_RefuseMissingWrongOrStaleSignature(string key, int skewSeconds)
        {
            var scanned = 0;
            _server.CodeScanned += (s, e) => scanned++;

            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, "v1/info", key: key, skewSeconds: skewSeconds).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Post, "v1/handshake", new StringContent("{}"), key, skewSeconds).StatusCode);
            Assert.Equal(0, scanned);
        }

        [Fact]
        public void Handshake_RaisesCodeScanned()
        {
            var scanned = 0;
            _server.CodeScanned += (s, e) => scanned++;

            var response = Send(HttpMethod.Post, "v1/handshake", new StringContent("{}"));

            Assert.Equal(HttpStatusCode.NoContent, response.StatusCode);
            Assert.Equal(1, scanned);
        }

        [Fact]
        public void Upload_WritesFileWithProgressAndUniqueName()
        {
            var data = new byte[3000000];
            new Random(7).NextBytes(data);
            var progress = new List<float>();
            var completed = new List<string>();
            _server.Progress += (s, e) => progress.Add(e.Progress);
            _server.FileComplete += (s, e) => completed.Add(e.Path);

            Assert.Equal(HttpStatusCode.OK, Upload("my%20pic.png", data).StatusCode);
            Assert.Equal(HttpStatusCode.OK, Upload("my%20pic.png", new byte[] { 42 }).StatusCode);

            Assert.Equal(new[] { Path.Combine(_uploadDir, "my pic.png"), Path.Combine(_uploadDir, "my pic (2).png") }, completed);
            Assert.Equal(data, File.ReadAllBytes(completed[0]));
            Assert.Equal(new byte[] { 42 }, File.ReadAllBytes(completed[1]));
            Assert.True(progress.Count > 2);
            Assert.Equal(1f, progress.Last());
        }

        [Fact]
        public void Upload_RefusesExtensionNotOnWhitelist()
        {
            var started = 0;
            _server.TransferStarted += (s, e) => started++;

            Assert.Equal(HttpStatusCode.UnsupportedMediaType, Upload("tool.exe", new byte[] { 1, 2, 3 }).StatusCode);
            Assert.Equal(0, started);
        }

        [Fact]
        public void Upload_BadTargetPathFaultsCancelsAndAnswers500()
        {
            TransferFaultedEventArgs faulted = null;
            FileCanceledEventArgs canceled = null;
            _server.TransferStarted += (s, e) => e.FileDirectoryPath = string.Empty;
            _server.TransferFaulted += (s, e) => faulted = e;
            _server.FileCanceled += (s, e) => canceled = e;

            Assert.Equal(HttpStatusCode.InternalServerError, Upload("a.png", new byte[] { 1 }).StatusCode);
            Assert.IsType<ArgumentException>(faulted.Exception);
            Assert.Equal(faulted.TransferId, canceled.TransferId);
        }

        [Fact]
        public void Upload_CutShortFaultsCancelsAndAnswers500()
        {
            TransferFaultedEventArgs faulted = null;
            FileCanceledEventArgs canceled = null;
            _server.TransferFaulted += (s, e) => faulted = e;
            _server.FileCanceled += (s, e) => canceled = e;
            var ts = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();

            using (var tcp = new TcpClient())
            {
                tcp.Connect(IPAddress.Loopback, _port);
                var stream = tcp.GetStream();
                var head = $"POST /solvofen/v1/files HTTP/1.1\r\nHost: 127.0.0.1:{_port}\r\nConnection: close\r\n" +
                           $"{HttpAuthFilterAttribute.TimestampHeader}: {ts}\r\n{HttpAuthFilterAttribute.SignatureHeader}: {Sign(AppId, ts)}\r\n" +
                           "Content-Type: application/octet-stream\r\nContent-Disposition: attachment; filename=a.png\r\nContent-Length: 100\r\n\r\n0123456789";
                var bytes = Encoding.ASCII.GetBytes(head);
                stream.Write(bytes, 0, bytes.Length);
                tcp.Client.Shutdown(SocketShutdown.Send);
                stream.ReadTimeout = 20000;

                Assert.StartsWith("HTTP/1.1 500", new StreamReader(stream, Encoding.ASCII).ReadLine());
            }
            Assert.Equal(faulted.TransferId, canceled.TransferId);
            Assert.False(File.Exists(canceled.Path));
        }

        [Fact]
        public void RequestLog_IsWrittenOnClose()
        {
            var marker = Guid.NewGuid().ToString("N");
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Get, "v1/info?m=" + marker).StatusCode);

            _server.Close();

            var line = File.ReadAllLines(RequestLogWriter.LogPath).Single(l => l.Contains(marker));
            Assert.EndsWith($"GET {Url("v1/info?m=" + marker)} 200", line);
        }
    }
}
