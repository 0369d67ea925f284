using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.Http;
using System.Threading.Tasks;
using AccountController;
using Identity.Product.Services.Impl;
using Identity.Product.Services.Impl.ServerAccess;
using Identity.Product.Services.Model;
using StandInBrowser;
using Xunit;

namespace Identity.Product.Services.Tests
{
    public sealed class CloudFixture : IDisposable
    {
        public CloudFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new CloudServer.CloudServer(port);
            User = Server.AddUser("pat.user@example.com", "pat-password", "Pat User");
            Server.AddClient("desktop-client", "legacy-secret");
            Server.Start();
            BaseUri = new Uri(Server.BaseUrl + "/");
            Settings.LocalServer = BaseUri;
        }

        public CloudServer.CloudServer Server { get; }

        public CloudServer.Account User { get; }

        public Uri BaseUri { get; }

        public void Dispose() => Server.Dispose();
    }

    public class SignInTests : IClassFixture<CloudFixture>, IDisposable
    {
        private readonly CloudFixture _cloud;
        private readonly RecordingHost _host = new RecordingHost();
        private readonly ProductData _product;

        public SignInTests(CloudFixture cloud)
        {
            _cloud = cloud;
            _host.Cloud = cloud.BaseUri;
            _product = new ProductData
            {
                Name = "ObsaDex",
                ProfileCacheFolder = Path.Combine(Path.GetTempPath(), "idsignin-" + Guid.NewGuid().ToString("N")),
                Credentials = new OAuth2Credentials { ClientIdentifier = "desktop-client", ClientSecretKey = "legacy-secret" }
            };
            _product.SurveysWanted.Add("trial");
        }

        public void Dispose()
        {
            if (Directory.Exists(_product.ProfileCacheFolder))
                Directory.Delete(_product.ProfileCacheFolder, true);
        }

        private IdentityAccountController Controller() => new IdentityAccountController(_product, _host, _host, _host, _host, new FollowingBrowser { Email = _cloud.User.Email, Password = "pat-password" });

        private async Task<IdentityAccountController> SignedIn()
        {
            var controller = Controller();
            controller.SignInToAccountAsync();
            Assert.True(await controller.LastSignIn);
            return controller;
        }

        private ObsaDexServer Server() => new ObsaDexServer(_product.Credentials, new JwtToModelTokenConverter(), new HttpClientFactory());

        private async Task<string> AuthorizationCode(Uri redirect)
        {
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var response = await client.GetAsync(new Uri(_cloud.BaseUri, "authorize?username=pat.user%40example.com&password=pat-password&response_type=code&client_id=desktop-client&redirect_uri=" + Uri.EscapeDataString(redirect.AbsoluteUri)));
                return response.Headers.Location.Query.Substring("?code=".Length);
            }
        }

        [Fact]
        public async Task BrowserSignInWithPkceGivesATokenTheUserAndACachedProfile()
        {
            var controller = await SignedIn();

            Assert.Equal(_cloud.User.ObsaDexId, controller.Profile.Token.ObsaDexId);
            Assert.False(controller.Profile.Token.IsExpired);
            Assert.Equal("Pat User", controller.Profile.User.DisplayName);
            Assert.Equal("pat.user@example.com", controller.Profile.User.EmailAddress);
            Assert.Equal("trial", controller.Profile.Survey.Name);

            var restarted = Controller();
            Assert.True(restarted.SignedIn);
            Assert.Equal(controller.Profile.Token.RefreshToken, restarted.Profile.Token.RefreshToken);
        }

        [Fact]
        public async Task UserInfoIsReadFromTheProfileServerWithItsPicture()
        {
            var controller = await SignedIn();
            using (var client = new HttpClient())
            {
                var patch = new HttpRequestMessage(new HttpMethod("PATCH"), new Uri(_cloud.BaseUri, "api/v1/profiles/" + controller.Profile.Token.ObsaDexId + "/default"))
                {
                    Content = new StringContent("{\"displayName\":\"Pat Renamed\",\"profilePictureUrl\":\"http://127.0.0.1:9/pat.png\"}", System.Text.Encoding.UTF8, "application/json")
                };
                patch.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", controller.Profile.Token.AccessToken);
                (await client.SendAsync(patch)).EnsureSuccessStatusCode();
            }

            var user = await Server().GetUserAsync(controller.Profile);

            Assert.Equal("Pat Renamed", user.DisplayName);
            Assert.Equal("http://127.0.0.1:9/pat.png", user.ProfilePictureUrl);
            Assert.Equal("default", user.ProfileName);
        }

        [Fact]
        public async Task LegacyExchangeSendsTheClientSecret()
        {
            var redirect = new Uri("http://127.0.0.1:9/");
            var token = await Server().GetTokenAsync(await AuthorizationCode(redirect), redirect, null);

            Assert.Equal(_cloud.User.ObsaDexId, token.ObsaDexId);
            Assert.True(token.IsActivated);
        }

        [Fact]
        public async Task ACodeIsRefusedWithTheWrongVerifier()
        {
            var redirect = new Uri("http://127.0.0.1:9/");
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var challenge = new PkceGenerator().GetCodeChallenge("the-right-verifier-the-right-verifier-abcdefg");
                var response = await client.GetAsync(new Uri(_cloud.BaseUri, "authorize?username=pat.user%40example.com&password=pat-password&response_type=code&client_id=desktop-client&code_challenge_method=S256&code_challenge=" + challenge + "&redirect_uri=" + Uri.EscapeDataString(redirect.AbsoluteUri)));
                var code = response.Headers.Location.Query.Substring("?code=".Length);
                await Assert.ThrowsAnyAsync<Exception>(() => Server().GetTokenAsync(code, redirect, "a-wrong-verifier-a-wrong-verifier-abcdefghijk"));
            }
        }

        [Fact]
        public async Task AnExpiredTokenIsRefreshedAndAFreshOneIsKept()
        {
            var profile = (await SignedIn()).Profile;
            var fresh = profile.Token.AccessToken;
            Assert.Equal(fresh, (await Server().GetTokenAsync(profile)).AccessToken);

            profile.Token.CreationTime = DateTime.Now.AddHours(-2);
            var refreshed = await Server().GetTokenAsync(profile);

            Assert.NotEqual(fresh, refreshed.AccessToken);
            Assert.Equal(refreshed.AccessToken, profile.Token.AccessToken);
            Assert.False(profile.Token.IsExpired);
        }

        [Fact]
        public async Task SurveyAnswersOfTheAccountAreReadBackForTheProduct()
        {
            var profile = (await SignedIn()).Profile;
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", profile.Token.AccessToken);
                var posted = await client.PostAsync(new Uri(_cloud.BaseUri, "api/v1/survey/trial/" + profile.Token.ObsaDexId + "?product=ObsaDex"),
                    new StringContent("{\"QuestionText\":\"What for?\",\"AnswerText\":\"Tutorials\"}", System.Text.Encoding.UTF8, "application/json"));
                posted.EnsureSuccessStatusCode();
            }

            var survey = await Server().GetSurveyAsync(_product, profile);

            Assert.Equal("trial", survey.Name);
            Assert.Equal("Tutorials", Assert.Single(survey.SurveyResponses).AnswerText);
            Assert.Empty((await Server().GetSurveyAsync(new ProductData(), profile)).SurveyResponses);
        }

        [Theory]
        [InlineData("trial", true)]
        [InlineData("onboarding", false)]
        public async Task OnlyTheTrialSurveyIsSent(string name, bool sent)
        {
            var profile = (await SignedIn()).Profile;
            profile.Survey = new Survey { Name = name };
            profile.Survey.SurveyResponses.Add(new SurveyResponse { QuestionText = "What for?", AnswerText = name + "-answer" });

            Assert.Equal(sent, await Server().SendSurveyAsync(_product, profile, true));
            Assert.Equal(sent, _cloud.Server.TrialSurveyAnswers.Any(s => (string)s["answerText"] == name + "-answer" && (bool)s["optUserIntoEmailMarketing"]));
        }

        [Fact]
        public async Task RetrievingAKeyUnlocksNothingWhenTheAccountHasNone()
        {
            var controller = Controller();
            controller.SignInToRetrieveKey();

            Assert.False(await controller.LastSignIn);
            Assert.True(controller.SignedIn);
            Assert.DoesNotContain(_host.Calls, c => c.StartsWith("Unlock"));
        }

        [Fact]
        public async Task SignOutRevokesTheCachedToken()
        {
            var controller = await SignedIn();

            Assert.True(controller.SignOutOfAccount(false));
            Assert.False(controller.SignOutOfAccount(false));
            Assert.False(Controller().SignedIn);
        }
    }
}
