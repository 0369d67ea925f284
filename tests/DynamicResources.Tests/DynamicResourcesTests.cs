using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ObsaDex.CloudServices.Api.Clients.AssetService;
using SystemWrapper.IO;
using Xunit;

namespace DynamicResources.Tests
{
    public class DynamicResourcesTests : IDisposable
    {
        readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".json");

        public void Dispose() => File.Delete(_path);

        static ResourceCollection Collection(DateTime timestamp, string text) => new ResourceCollection
        {
            Timestamp = timestamp,
            Resources = new List<Resource>
            {
                new Resource { ResourceId = "greeting", DefaultCulture = new CultureInfo("de-DE"), Translations = { ["de-DE"] = "Hallo " + text, ["fr-FR"] = "Bonjour " + text } },
            },
        };

        [Fact]
        public async Task DownloadPicksTheHighestVersionAtOrBelowTheProductsInItsMajor()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var server = new CloudServer.CloudServer(port))
            using (var http = new HttpClient())
            {
                server.AddClient("publisher", "s3cret");
                server.Start();
                var publisher = new AssetClient(new AssetConfig(server.BaseUrl + "/", "publisher", "s3cret", null, server.BaseUrl, "solvofen.asset.modify"), http);
                await publisher.CreateCollectionAsync("resources_snagit_win", "Resources", "Strings");
                foreach (var version in new[] { "20.9", "21.0", "21.2", "21.5", "22.0", "latest" })
                    await publisher.CreateAssetAsync("resources_snagit_win", version, DateTime.Today, DateTime.Today.AddDays(30),
                        JsonConvert.SerializeObject(Collection(new DateTime(2026, 5, 1), version)));
                var repository = new JsonResourceRepository(new FileWrap(), _path);
                var reader = new AssetClient(new AssetConfig(server.BaseUrl + "/"), http, needsAuth: false);

                await new AssetServiceResourceDownloader("snagit_win", new Version(21, 3), repository, reader).DownloadResources();
                var first = repository.ReadResources();
                repository.WriteResources(Collection(new DateTime(2026, 6, 1), "newer"));
                await new AssetServiceResourceDownloader("snagit_win", new Version(21, 3), repository, reader).DownloadResources();

                Assert.Equal("Hallo 21.2", first.Resources[0].Translations["de-DE"]);
                Assert.Equal("Hallo newer", repository.ReadResources().Resources[0].Translations["de-DE"]);
            }
        }

        [Fact]
        public void RepositoryWritesCamelCaseJsonAndReadsItBack()
        {
            var repository = new JsonResourceRepository(new FileWrap(), _path);

            Assert.Null(repository.ReadResources());
            repository.WriteResources(Collection(new DateTime(2026, 5, 1), "x"));
            var read = repository.ReadResources();

            Assert.Contains("\"defaultCulture\": \"de-DE\"", File.ReadAllText(_path));
            Assert.Equal(new DateTime(2026, 5, 1), read.Timestamp);
            Assert.Equal("de-DE", read.Resources[0].DefaultCulture.Name);
            File.WriteAllText(_path, "not json");
            Assert.Null(repository.ReadResources());
        }

        [Theory]
        [InlineData("fr-FR", "greeting", "Bonjour x")]
        [InlineData("en-US", "greeting", "Hallo x")]
        [InlineData("fr-FR", "unknown", "fallback")]
        public void ResolverTriesCurrentCultureThenDefaultCultureThenDefaultValue(string culture, string id, string expected)
        {
            var repository = new JsonResourceRepository(new FileWrap(), _path);
            repository.WriteResources(Collection(DateTime.Now, "x"));

            var resolver = new DynamicResourceResolver(repository, new CultureInfo(culture));

            Assert.Equal(expected, resolver.GetResource(id, "fallback"));
        }
    }
}
