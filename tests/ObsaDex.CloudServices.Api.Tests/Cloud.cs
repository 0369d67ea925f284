using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.SystemWrapper;
using Server = CloudServer.CloudServer;

namespace ObsaDex.CloudServices.Api.Tests
{
    /// <summary>The stand-in cloud server on a free loopback port, with two users and one client.</summary>
    public sealed class Cloud : IDisposable
    {
        public const string ClientId = "test-client", Secret = "test-secret";
        public Server Server { get; }
        public string Url => Server.BaseUrl;
        public string LegacySts => Server.BaseUrl;
        public CloudServer.Account Ann { get; }
        public CloudServer.Account Bob { get; }
        public HttpClient Http { get; } = new HttpClient();

        public Cloud()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new Server(port);
            Ann = Server.AddUser("ann@example.test", "ann-pw", "Ann");
            Bob = Server.AddUser("bob@example.test", "bob-pw", "Bob");
            Server.AddClient(ClientId, Secret);
            Server.Start();
        }

        public AccessTokenRequestConfig Legacy(params string[] scopes) =>
            new AccessTokenRequestConfig(ClientId, Secret, LegacySts, new Uri("http://127.0.0.1/done"), scopes.Length == 0 ? new[] { "solvofen.default" } : scopes);

        public IOauth2AccessTokenProvider As(CloudServer.Account user) =>
            new ResourceOwnerPasswordCredentialAccessTokenProvider(Legacy(), Http, user.Email, user.Password);

        public async Task<string> PostAsync(string path, string json, IOauth2AccessTokenProvider provider = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, Url + path) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
            if (provider != null)
                (await provider.GetAuthorizationHeadersAsync()).PopulateRequestHeaders(request);
            var response = await Http.SendAsync(request);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }

        public void Dispose() => Server.Dispose();
    }

    /// <summary>The IFile the storage client reads local files through.</summary>
    public class FileWrap : IFile
    {
        public Task<bool> ExistsAsync(string path) => Task.FromResult(File.Exists(path));

        public Task<Stream> OpenReadAsync(string path) => Task.FromResult<Stream>(File.OpenRead(path));
    }
}
