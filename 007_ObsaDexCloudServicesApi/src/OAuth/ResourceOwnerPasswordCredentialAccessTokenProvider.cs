/*
 * Obtains access tokens with the resource-owner password grant, sending the stored email and
 * password along with client credentials, scopes and audience. The newer constructor normalises
 * scopes: a null or empty list becomes solvofen.default, and the base class's offline-access scope
 * is always appended. The legacy constructor leaves scopes as the base class set them. Failures
 * pass through HandleErrorsFromResponse before a generic exception is thrown.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.OAuth
{
    public class ResourceOwnerPasswordCredentialAccessTokenProvider : AbstractTokenProvider
    {
        private const string SolvofenDefaultScope = "solvofen.default";

        private readonly string _email;
        private readonly string _password;

        [Obsolete("This is only used to support legacy ObsaDex STS.  When migrating to Auth0 you should be using OAuthClientConfig.")]
        public ResourceOwnerPasswordCredentialAccessTokenProvider(AccessTokenRequestConfig config, HttpClient httpClient, string email, string password) : base(config, httpClient)
        {
            _email = email;
            _password = password;
        }

        public ResourceOwnerPasswordCredentialAccessTokenProvider(OAuthClientConfig config, HttpClient httpClient, string email, string password, params string[] scopes) : base(config, httpClient)
        {
            _email = email;
            _password = password;

            _scopes = scopes;
            // The params array is empty when the caller gives no scopes, and null only when null
            // is passed explicitly; both cases fall back to the default scope.
            if (_scopes == null || !_scopes.Any())
            {
                _scopes = new[] { SolvofenDefaultScope };
            }

            // Example: no scopes gives solvofen.default then the offline scope; scopes "a" and "b"
            // give "a", "b", then the offline scope.
            _scopes = _scopes.Concat(new[] { _offlineAccessScope });
        }

        protected async override Task<ObsaDexAccessToken> GetObsaDexAccessTokenAsync()
        {
            var request = new TokenRequest
            {
                ClientId = _clientId,
                GrantType = "password",
                Username = _email,
                Password = _password,
                ClientSecret = _clientSecret,
                Scopes = _scopes,
                Audience = _audience
            };

            try
            {
                using (var result = await HttpClient.ExecuteFormDataRequestAsync<TokenResponse>(
                    _accessTokenUrl, 
                    request.ToFormData(ScopesDelimiter),
                    timeout: Timeout).ConfigureAwait(false))
                {
                    // The email is passed as context when the response body is checked for errors.
                    HandleErrorsFromResponse(result.Response.Content.AsString(), _email);

                    return ObsaDexAccessTokenHelper.ConvertFromStsTokenResponseBody(result.Body);
                }
            }
            catch (HttpOperationException ex)
            {
                HandleErrorsFromResponse(ex.Response.Content);
                throw new UnexpectedServerResponseException($"Unexpected response. Response Content: {ex.Response.Content}", ex);
            }
        }
    }
}
