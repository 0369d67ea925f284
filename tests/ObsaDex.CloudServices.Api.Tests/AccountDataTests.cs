using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis;
using ObsaDex.CloudServices.Api.Apis.Assessment;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.Apis.Library;
using ObsaDex.CloudServices.Api.Apis.Library.Model;
using ObsaDex.CloudServices.Api.Apis.Profile;
using ObsaDex.CloudServices.Api.Apis.Survey;
using ObsaDex.CloudServices.Api.Clients.Account;
using ObsaDex.CloudServices.Api.MultiplexingHint;
using ObsaDex.CloudServices.Api.OAuth;
using Xunit;

namespace ObsaDex.CloudServices.Api.Tests
{
    public class AccountDataTests : IClassFixture<Cloud>
    {
        readonly Cloud _cloud;
        public AccountDataTests(Cloud cloud) { _cloud = cloud; }

        [Fact]
        public async Task ProfilesAreCreatedReadQueriedUpdatedAndDeleted()
        {
            var api = new ProfileApi(_cloud.As(_cloud.Ann), _cloud.Url, _cloud.Http);
            var id = _cloud.Ann.ObsaDexId;
            var profile = new UserProfile(id, "prefs");
            profile.Data["theme"] = new ProfileItem("dark");
            profile.Data["tags"] = new ProfileItem("[\"a\",\"b\"]", ProfileItemType.Array);

            await api.CreateProfileAsync(profile);
            await Assert.ThrowsAsync<ProfileAlreadyExistsException>(() => api.CreateProfileAsync(profile));
            var read = await api.GetProfileAsync("me", "prefs");
            var all = await api.GetProfilesAsync(id, keys: new[] { "theme", "_email" });
            Assert.Equal("dark", read.Data["theme"].AsType<string>());
            read.Data["theme"] = new ProfileItem("light");
            await api.UpsertProfileAsync(read);
            var byEmail = await api.GetProfileByEmailAsync("ann@example.test", "prefs");

            Assert.Equal(id, read.ObsaDexId);
            Assert.Equal(new[] { "a", "b" }, read.Data["tags"].AsType<IEnumerable<string>>());
            Assert.Equal("ann@example.test", all["default"].Data["_email"].AsType<string>());
            Assert.Equal("dark", all["prefs"].Data["theme"].AsType<string>());
            Assert.Equal("light", byEmail.Data["theme"].AsType<string>());
            Assert.True(await api.DeleteProfileAsync(profile));
            Assert.False(await api.DeleteProfileAsync(profile));
            await Assert.ThrowsAsync<ProfileNotFoundException>(() => api.GetProfileAsync(id, "prefs"));
            await Assert.ThrowsAsync<ProfileApiException>(() => api.GetProfileAsync(_cloud.Bob.ObsaDexId, "default"));
        }

        [Fact]
        public async Task AccountLookupReadsTheDefaultProfile()
        {
            var client = new AccountClient(new ClientCredentialAccessTokenProvider(_cloud.Legacy(), _cloud.Http), _cloud.Url, _cloud.Http);

            var user = await client.GetUserForObsaDexIdAsync(_cloud.Bob.ObsaDexId);

            Assert.Equal("bob@example.test", user.EmailAddress);
            Assert.Equal("Bob", user.DisplayName);
            Assert.True(user.IsActivated);
            await Assert.ThrowsAsync<ProfileApiException>(() => client.GetUserForObsaDexIdAsync("nobody"));
        }

        [Fact]
        public async Task SurveyAnswersAreReadPerProductAndMissingOnesAreEmpty()
        {
            var api = new SurveyApi(_cloud.As(_cloud.Ann), new ApiConfig(_cloud.Url), _cloud.Http);
            await _cloud.PostAsync($"/api/v1/survey/nps/{_cloud.Ann.ObsaDexId}?product=capture", "{\"QuestionText\":\"Recommend?\",\"AnswerText\":\"9\"}", _cloud.As(_cloud.Ann));

            var answers = await api.GetSurveyResponsesAsync("capture", _cloud.Ann.ObsaDexId, "nps");
            var none = await api.GetSurveyResponsesAsync("capture", _cloud.Ann.ObsaDexId, "other");

            Assert.Equal("9", answers.SurveyResponses.Single().AnswerText);
            Assert.Equal("nps", answers.SurveyId);
            Assert.Empty(none.SurveyResponses);
        }

        [Fact]
        public async Task AssessmentIsCreatedAnsweredReportedCopiedHandedOnAndDeleted()
        {
            var api = new AssessmentApi(_cloud.As(_cloud.Ann), _cloud.Url, _cloud.Http) { AssessmentMultiplexingHint = new ClientIdMultiplexingHint("quiz") };
            var created = await api.CreateAssessmentAsync(new CreateAssessmentRequestModel { Title = "Quiz", StorageMediaId = "m1" });
            await api.SetRequireUserIdAsync(created.Id, true);
            await _cloud.PostAsync($"/api/v2/assessment/{created.Id}/responses",
                $"{{\"Identifier\":\"ann\",\"ObsaDexId\":\"{_cloud.Ann.ObsaDexId}\",\"Email\":\"ann@example.test\",\"FirstName\":\"Ann\",\"Grade\":0.75}}");

            var model = await api.GetAssessmentAsync(created.Id);
            var responses = await api.GetAssessmentResponsesAsync(created.Id);
            var analytics = await api.GetAnalyticsReportAsync(created.Id);
            var details = await api.GetAssessmentDetailsCsvAsync(created.Id);
            var copy = await api.CopyAssessmentAsync(created.Id, new CopyAssessmentRequestModel { Title = "Quiz copy" });

            Assert.Equal("Quiz", model.Title);
            Assert.True(model.RequireUserId);
            Assert.Equal(0.75, responses.GetResponsesByEmail("ann@example.test").Single().Grade);
            Assert.Equal("Ann", analytics.UsersWithCompleteView.Single().FirstName);
            Assert.Contains("ann@example.test", details);
            Assert.Contains(_cloud.Ann.ObsaDexId, await api.GetAssessmentAnalyticsCsvAsync(created.Id));
            Assert.Equal("Quiz copy", (await api.GetAssessmentAsync(copy.Id)).Title);

            Assert.True(await api.ClearAssessmentDataAsync(created.Id));
            Assert.Empty((await api.GetAssessmentResponsesAsync(created.Id)).GetIdentifiers());
            await api.TransferAssessmentOwnershipAsync(copy.Id, _cloud.Bob.ObsaDexId);
            await Assert.ThrowsAsync<AssessmentApiException>(() => api.GetAssessmentAsync(copy.Id));
            Assert.True(await api.DeleteAssessmentAsync(created.Id, false));
            Assert.False(await api.DeleteAssessmentAsync(created.Id, false));
            await Assert.ThrowsAsync<AssessmentNotFoundException>(() => api.GetAssessmentAsync(created.Id));
        }

        [Fact]
        public async Task LibraryDestinationsAreFilteredAndRemoved()
        {
            var api = new LibraryApi(_cloud.As(_cloud.Ann), new ApiConfig(_cloud.Url)) { AssetScaleFactor = 2 };
            await _cloud.PostAsync("/api/v1/destinations", "{\"DestinationId\":\"d1\",\"Name\":\"Team\",\"ValidActions\":[\"share\",\"list\"],\"DestinationType\":\"Present\"}", _cloud.As(_cloud.Ann));
            await _cloud.PostAsync("/api/v1/destinations", "{\"DestinationId\":\"d2\",\"Name\":\"Relay\",\"ValidActions\":[\"isRelay\"],\"DestinationType\":\"Relay\"}", _cloud.As(_cloud.Ann));

            var sharing = await api.GetUserDestinationsAsync(DestinationAction.Share);
            var relays = await api.GetUserDestinationsAsync(DestinationType.Relay);

            Assert.Equal("d1", sharing.Single().DestinationId);
            Assert.Equal(2, sharing.Single().LogoScaleFactor);
            Assert.Equal(DestinationType.Present, sharing.Single().DestinationType);
            Assert.Equal("d2", relays.Single().DestinationId);
            Assert.True(await api.RemoveDestinationAsync("d2"));
            await Assert.ThrowsAsync<DestinationDoesNotExistException>(() => api.RemoveDestinationAsync("d2"));
            await Assert.ThrowsAsync<UnauthorizedException>(() => new LibraryApi(null, new ApiConfig(_cloud.Url)).GetUserDestinationsAsync());
        }

        [Theory]
        [InlineData("clientgroup_g7", typeof(MultiplexingHint.ClientGroupMultiplexingHint), "clientgroup_g7")]
        [InlineData("ClientId_c9", typeof(MultiplexingHint.ClientIdMultiplexingHint), "clientid_c9")]
        [InlineData("c9", typeof(MultiplexingHint.ClientIdMultiplexingHint), "clientid_c9")]
        [InlineData("clientgroup_", typeof(MultiplexingHint.ClientIdMultiplexingHint), "clientid_clientgroup_")]
        public void MultiplexingHintIsReadFromItsHeaderValue(string header, Type type, string value)
        {
            var hint = new MultiplexingHintFactory().CreateFromHeaderValue(header);

            Assert.IsType(type, hint);
            Assert.Equal(value, hint.GetValue());
        }
    }
}
