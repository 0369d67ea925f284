using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis;
using ObsaDex.CloudServices.Api.Apis.Presentation;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
using ObsaDex.CloudServices.Api.Clients.Presentation;
using ObsaDex.CloudServices.Api.SystemWrapper;
using Xunit;

namespace ObsaDex.CloudServices.Api.Tests
{
    public class PresentationTests : IClassFixture<Cloud>
    {
        readonly Cloud _cloud;
        public PresentationTests(Cloud cloud) { _cloud = cloud; }

        PresentationClient SignedIn(CloudServer.Account user)
        {
            var client = new PresentationClient(new PresentationConfig(_cloud.Url, _cloud.Url, Cloud.ClientId, Cloud.Secret, null, _cloud.LegacySts, null), _cloud.Http);
            client.ConfigureUser(user.Email, user.Password);
            return client;
        }

        [Fact]
        public async Task PresentationIsCreatedUploadedCompletedAndDeleted()
        {
            var client = SignedIn(_cloud.Ann);
            var media = Path.GetTempFileName();
            File.WriteAllBytes(media, new byte[] { 1, 2, 3, 4 });
            try
            {
                Assert.Equal(_cloud.Ann.ObsaDexId, (await client.ValidateUserAndGetProfileAsync()).ObsaDexId);
                var root = await client.GetRootFolderAsync();
                var folder = await client.CreateFolderAsync("Talks", root.Hash);
                Assert.Equal("root", root.Name);
                Assert.Equal("Talks", folder.Name);
                Assert.NotNull(folder.Hash);

                var upload = await client.CreatePresentationAsync("Demo", MediaPrivacy.Private, folder.Hash, TranscriptionOption.None);
                upload.Description = "first take";
                await upload.CompleteAsync(media, new FileWrap());
                var fetched = await client.GetPresentationAsync(upload.Hash);

                Assert.Equal(_cloud.Url + "/" + upload.Hash, upload.Location);
                Assert.Equal("Demo", fetched.Title);
                Assert.Equal(upload.MediaFileId, fetched.MediaFileId);
                Assert.NotNull(upload.MediaFileId);

                await client.DeletePresentationAsync(upload.Hash);
                await Assert.ThrowsAsync<GetPresentationException>(() => client.GetPresentationAsync(upload.Hash));
            }
            finally
            {
                File.Delete(media);
            }
        }

        [Fact]
        public async Task PresentationErrorsAreTranslated()
        {
            var client = SignedIn(_cloud.Ann);
            var bobs = await SignedIn(_cloud.Bob).CreatePresentationAsync("Bob's", MediaPrivacy.Public, null, TranscriptionOption.Automatic);

            await Assert.ThrowsAsync<PresentationClientException>(() =>
                new PresentationClient(new PresentationConfig(_cloud.Url, _cloud.Url, null, null, null, _cloud.LegacySts, null), _cloud.Http).GetPresentationAsync("x"));
            await Assert.ThrowsAsync<EntityNotFoundException>(() => client.CreateFolderAsync("Lost", "no-such-folder"));
            await Assert.ThrowsAsync<GetPresentationException>(() => client.GetPresentationAsync(bobs.Hash));
            await Assert.ThrowsAsync<DeletePresentationException>(() => client.DeletePresentationAsync(bobs.Hash));
        }

        [Fact]
        public async Task GroupsProvisioningAndInstanceInformation()
        {
            var factory = new PresentApiFactory(new ApiConfig(_cloud.Url), _cloud.Http);
            var groups = factory.CreateGroupApi(_cloud.As(_cloud.Ann));
            var media = await factory.CreateMediaApi(_cloud.As(_cloud.Ann)).CreateAsync(new CreateMediaRequest { Title = "Shared" });

            await groups.AddMemberToGroupAsync("bob@example.test", "Viewer", "team");
            await Assert.ThrowsAsync<UserAlreadyInGroupException>(() => groups.AddMemberToGroupAsync("bob@example.test", "Viewer", "team"));
            await groups.AddMediaToGroupAsync(media.Hash, "team");
            await groups.RemoveMediaFromGroupAsync(media.Hash, "team");
            await Assert.ThrowsAsync<ArgumentException>(() => groups.AddMediaToGroupAsync("no-such-media", "team"));
            await Assert.ThrowsAsync<EntityNotFoundException>(() => groups.GetGroupMembersAsync("no-such-group"));
            var member = Assert.Single(await groups.GetGroupMembersAsync("team"));
            Assert.Equal("bob@example.test", member.EmailAddress);
            Assert.Equal("Viewer", member.RoleType);

            var users = factory.CreateUserApi(_cloud.As(_cloud.Ann));
            Assert.True(await users.EnsureUserIsProvisionedByObsaDexIdAsync(_cloud.Bob.ObsaDexId));
            var carol = await users.EnsureUserIsProvisionedAsync("carol@example.test", "Carol");
            Assert.Equal("carol@example.test", carol.EmailAddress);
            Assert.Equal(_cloud.Server.FindUserByEmail("carol@example.test").ObsaDexId, carol.ObsaDexId);
            await Assert.ThrowsAsync<EntityNotFoundException>(() => users.EnsureUserIsProvisionedByObsaDexIdAsync("nobody"));

            var info = await factory.CreateInstanceInformationApi().GetInstanceInformationAsync();
            Assert.Equal(_cloud.Server.TenantId, info.TenantId);
        }
    }
}
