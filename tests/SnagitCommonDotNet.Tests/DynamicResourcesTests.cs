using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using DynamicResources;
using Newtonsoft.Json;
using ObsaDex.CloudServices.Api.Clients.AssetService;
using SnagitCommonDotNet.DynamicResources;
using Xunit;

namespace SnagitCommonDotNet.Tests
{
    public class DynamicResourcesTests
    {
        [Fact]
        public async Task DownloadedStringsAreServedInTheUiCulture()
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
                var collection = new ResourceCollection
                {
                    Timestamp = new DateTime(2026, 5, 1),
                    Resources = new List<Resource> { new Resource { ResourceId = "greeting", DefaultCulture = new CultureInfo("en-US"), Translations = { ["en-US"] = "Hello", ["de-DE"] = "Hallo" } } }
                };
                await publisher.CreateAssetAsync("resources_snagit_win", "21.0", DateTime.Today, DateTime.Today.AddDays(30), JsonConvert.SerializeObject(collection));

                var container = Env.Container;
                Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"ObsaDex\Snagit\21"));
                container.RegisterInstance<IAssetClient>(new AssetClient(new AssetConfig(server.BaseUrl + "/"), http, needsAuth: false));
                var repository = container.Resolve<IResourceRepository>();
                container.Resolve<IDynamicResourcesWrapper>().DownloadResources();
                for (int i = 0; i < 100 && repository.ReadResources()?.Timestamp != collection.Timestamp; i++)
                {
                    Thread.Sleep(100);
                }

                var german = new DynamicResourcesWrapper(new FixedCulture("de-DE"), repository, container.Resolve<IResourceDownloader>());
                Assert.Equal("Hallo", german.GetResource("greeting", "fallback"));
                Assert.Equal("fallback", german.GetResource("farewell", "fallback"));
            }
        }
    }
}
