using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.Clients.AssetService;
using Xunit;

namespace ObsaDex.CloudServices.Api.Tests
{
    public class AssetClientTests : IClassFixture<Cloud>
    {
        readonly Cloud _cloud;
        public AssetClientTests(Cloud cloud) { _cloud = cloud; }

        [Fact]
        public async Task CollectionsAndAssetsAreCreatedListedReadAndDeleted()
        {
            var client = new AssetClient(new AssetConfig(_cloud.Url + "/", Cloud.ClientId, Cloud.Secret, null, _cloud.LegacySts, ApiScopes.AssetsModify), _cloud.Http);
            var reader = new AssetClient(new AssetConfig(_cloud.Url + "/"), _cloud.Http, needsAuth: false);

            await client.CreateCollectionAsync("tips", "Tips", "Daily tips");
            var created = await client.CreateAssetAsync("tips", "tip-1", new DateTime(2026, 1, 2), new DateTime(2026, 3, 4), "Press F1");
            await client.CreateAssetAsync("tips", "note-2", new DateTime(2026, 1, 2), new DateTime(2026, 3, 4), "Other");

            var listed = await reader.GetAssetsInCollectionAsync("tips", "tip");
            var read = await reader.GetAssetAsync("tips", created.AssetKey);

            Assert.Contains(await reader.GetAllCollectionsAsync(), c => c.Name == "tips" && c.Title == "Tips");
            Assert.Equal("tip-1", listed.Single().Name);
            Assert.Equal("Press F1", read.Content);
            Assert.Equal(new DateTime(2026, 1, 2), read.StartDate);
            Assert.Equal(new DateTime(2026, 3, 4), read.EndDate);
            Assert.Equal(2, (await reader.GetAssetsInCollectionAsync("tips")).Count);

            await client.DeleteAssetAsync("tips", created.AssetKey);
            await Assert.ThrowsAsync<HttpOperationException>(() => reader.GetAssetAsync("tips", created.AssetKey));
            await client.DeleteCollectionAsync("tips");
            Assert.DoesNotContain(await reader.GetAllCollectionsAsync(), c => c.Name == "tips");
        }

        [Fact]
        public async Task AssetDatesAreSentTheSameInAnyCulture()
        {
            var client = new AssetClient(new AssetConfig(_cloud.Url + "/", Cloud.ClientId, Cloud.Secret, null, _cloud.LegacySts, ApiScopes.AssetsModify), _cloud.Http);
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            await client.CreateCollectionAsync("thai", "Thai", "Buddhist calendar");
            try
            {
                System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
                var created = await client.CreateAssetAsync("thai", "tip-1", new DateTime(2026, 1, 2), new DateTime(2026, 3, 4), "Press F1");
                Assert.Equal(new DateTime(2026, 1, 2), (await client.GetAssetAsync("thai", created.AssetKey)).StartDate);
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
                await client.DeleteCollectionAsync("thai");
            }
        }

        [Fact]
        public async Task WritingWithoutSignInIsRefused()
        {
            var reader = new AssetClient(new AssetConfig(_cloud.Url + "/"), _cloud.Http, needsAuth: false);

            await Assert.ThrowsAsync<AssetClientException>(() => reader.CreateCollectionAsync("x", "X", "x"));
            await Assert.ThrowsAsync<AssetClientException>(() => reader.DeleteAssetAsync("x", "k"));
        }
    }
}
