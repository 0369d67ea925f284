/*
 * Exchanges a sign-in token for an access token using the signin_token grant on the legacy STS.
 * The sign-in token is meant for one exchange: GetObsaDexAccessTokenAsync clears it once the
 * exchange succeeds, so any later call passes null as the sign-in token.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.OAuth
{
    [Obsolete("This is only used to support legacy ObsaDex STS.  Auth0 does not support sign in tokens so there is no replacement")]
    public class SignInTokenCredentialTokenProvider : AbstractTokenProvider
    {
        private string _signInToken;

        public SignInTokenCredentialTokenProvider(string signInToken, AccessTokenRequestConfig config, HttpClient httpClient) : base(config, httpClient)
        {
            _signInToken = signInToken;
        }

        protected async Task<ObsaDexAccessToken> GetObsaDexAccessTokenWithSignInTokenAsync(string signInToken)
        {
            var request = new TokenRequest
            {
                ClientId = _clientId,
                ClientSecret = _clientSecret,
                GrantType = "signin_token",
                SigninToken = signInToken,
                Scopes = _scopes
            };

            try
            {
                // Unlike the other providers, no scopes delimiter is passed to ToFormData and no
                // audience is set on the request.
                using (var result = await HttpClient.ExecuteFormDataRequestAsync<TokenResponse>(
                    _accessTokenUrl, 
                    request.ToFormData(),
                    timeout: Timeout).ConfigureAwait(false))
                {
                    // No context value is passed to the error check, unlike the email or id used
                    // by the other providers.
                    HandleErrorsFromResponse(result.Response.Content.AsString());

                    return ObsaDexAccessTokenHelper.ConvertFromStsTokenResponseBody(result.Body);
                }
            }
            catch (HttpOperationException ex)
            {
                HandleErrorsFromResponse(ex.Response.Content);
                throw new UnexpectedServerResponseException($"Unexpected response. Response Content: {ex.Response.Content}", ex);
            }
        }

        protected async override Task<ObsaDexAccessToken> GetObsaDexAccessTokenAsync()
        {
            var result = await GetObsaDexAccessTokenWithSignInTokenAsync(_signInToken).ConfigureAwait(false);

            // Cleared only after a successful exchange; if the request throws, the token is kept
            // and a retry sends it again.
            _signInToken = null;

            return result;
        }
    }
}
