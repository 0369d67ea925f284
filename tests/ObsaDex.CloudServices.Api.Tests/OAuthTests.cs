using System;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.OAuth;
using Xunit;

namespace ObsaDex.CloudServices.Api.Tests
{
    public class OAuthTests : IClassFixture<Cloud>
    {
        readonly Cloud _cloud;
        public OAuthTests(Cloud cloud) { _cloud = cloud; }

        [Fact]
        public async Task PasswordGrantTokenCarriesTheUserAndIsRefreshedNearExpiry()
        {
            var provider = new ResourceOwnerPasswordCredentialAccessTokenProvider(
                new OAuthClientConfig(Cloud.ClientId, Cloud.Secret, new Uri(_cloud.Url + "/oauth/token")), _cloud.Http, "ann@example.test", "ann-pw");
            _cloud.Server.TokenLifetimeSeconds = 20;
            try
            {
                var first = await provider.GetAuthorizationHeadersAsync();
                var second = await provider.GetAuthorizationHeadersAsync();

                Assert.Equal(_cloud.Ann.ObsaDexId, first.ObsaDexId);
                Assert.Equal("ann@example.test", first.AccessToken.EmailAddress);
                Assert.Equal("Ann", first.AccessToken.DisplayName);
                Assert.NotEqual(first.AccessToken.AccessToken, second.AccessToken.AccessToken);
                Assert.Equal(_cloud.Ann.ObsaDexId, second.ObsaDexId);
            }
            finally
            {
                _cloud.Server.TokenLifetimeSeconds = 3600;
            }
        }

        [Theory]
        [InlineData("ann@example.test", "wrong", Cloud.Secret, typeof(AuthenticationFailedException))]
        [InlineData("ann@example.test", "ann-pw", "wrong", typeof(InvalidClientException))]
        public async Task PasswordGrantErrorsAreTranslated(string user, string password, string secret, Type expected)
        {
            var provider = new ResourceOwnerPasswordCredentialAccessTokenProvider(
                new AccessTokenRequestConfig(Cloud.ClientId, secret, _cloud.LegacySts, "solvofen.default"), _cloud.Http, user, password);

            var ex = await Record.ExceptionAsync(() => provider.GetAuthorizationHeadersAsync());

            Assert.IsType(expected, ex);
        }

        [Fact]
        public async Task LegacyClientCredentialsOnBehalfOfUserHashTheSecret()
        {
            var provider = new ClientCredentialAccessTokenProvider(_cloud.Legacy(), _cloud.Http, _cloud.Bob.ObsaDexId);

            var headers = await provider.GetAuthorizationHeadersAsync();

            Assert.Equal(_cloud.Bob.ObsaDexId, headers.ObsaDexId);
            Assert.Null(headers.OnBehalfOfObsaDexId);
        }

        [Fact]
        public async Task ClientCredentialsActOnBehalfOfUserThroughTheHeader()
        {
            var provider = new ClientCredentialAccessTokenProvider(
                new OAuthClientConfig(Cloud.ClientId, Cloud.Secret, new Uri(_cloud.Url + "/oauth/token")), _cloud.Http, _cloud.Bob.ObsaDexId);

            var headers = await provider.GetAuthorizationHeadersAsync();
            var profile = await new Apis.Profile.ProfileApi(provider, _cloud.Url, _cloud.Http).GetProfileAsync("me", "default");

            Assert.Equal(_cloud.Bob.ObsaDexId, headers.OnBehalfOfObsaDexId);
            Assert.Equal(_cloud.Bob.ObsaDexId, profile.ObsaDexId);
        }

        [Theory]
        [InlineData(false, null)]
        [InlineData(true, "the-verifier-0123456789")]
        public async Task AuthorizationCodeIsExchangedWithSecretOrPkceVerifier(bool pkce, string verifier)
        {
            var code = await SignInThroughBrowserAsync(pkce ? Pkce(verifier) : null);
            var provider = new SimplePkceAccessTokenProvider(code, _cloud.Legacy(), _cloud.Http, verifier);

            var headers = await provider.GetAuthorizationHeadersAsync();

            Assert.Equal(_cloud.Ann.ObsaDexId, headers.ObsaDexId);
        }

        [Fact]
        public async Task PkceCodeWithWrongVerifierIsAnInvalidGrant()
        {
            var code = await SignInThroughBrowserAsync(Pkce("the-verifier-0123456789"));
            var provider = new SimplePkceAccessTokenProvider(code, _cloud.Legacy(), _cloud.Http, "another-verifier-000000");

            await Assert.ThrowsAsync<InvalidGrantException>(() => provider.GetAuthorizationHeadersAsync());
        }

        [Fact]
        public async Task TokenCheckAcceptsIssuedTokensOnly()
        {
            var token = (await _cloud.As(_cloud.Ann).GetAuthorizationHeadersAsync()).AccessToken.AccessToken;

            Assert.True(await TokenValidator.IsValidAsync(token, _cloud.Legacy(), _cloud.Http));
            Assert.False(await TokenValidator.IsValidAsync(token + "x", _cloud.Legacy(), _cloud.Http));
        }

        [Fact]
        public async Task SignInTokenSignsTheSameUserInElsewhere()
        {
            var api = new SignInTokenApi(_cloud.As(_cloud.Bob), _cloud.LegacySts, _cloud.Http);

            var signInToken = await api.GetDomainRestrictedSigninTokenAsync("sso");
            var headers = await new SignInTokenCredentialTokenProvider(signInToken.Token, _cloud.Legacy(), _cloud.Http).GetAuthorizationHeadersAsync();

            Assert.Equal(_cloud.Bob.ObsaDexId, headers.ObsaDexId);
        }

        [Fact]
        public async Task SignInTokenForAClientWithoutUserIsForbidden()
        {
            var api = new SignInTokenApi(new ClientCredentialAccessTokenProvider(_cloud.Legacy(), _cloud.Http), _cloud.LegacySts, _cloud.Http);

            await Assert.ThrowsAsync<UnauthorizedException>(() => api.GetSignInTokenAsync());
        }

        async Task<string> SignInThroughBrowserAsync(string challenge)
        {
            var url = $"{_cloud.Url}/OAuth/2/31-V2/Authorize?client_id={Cloud.ClientId}&redirect_uri=http://127.0.0.1/done&username=ann@example.test&password=ann-pw"
                      + (challenge == null ? "" : "&code_challenge_method=S256&code_challenge=" + challenge);
            using (var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var response = await http.GetAsync(url);
                return response.Headers.Location.Query.Substring("?code=".Length);
            }
        }

        static string Pkce(string verifier)
        {
            using (var sha = System.Security.Cryptography.SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(System.Text.Encoding.ASCII.GetBytes(verifier))).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
