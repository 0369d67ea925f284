/*
 * Obtains access tokens with the client-credentials grant and wraps them in authorization headers
 * for outgoing requests. GetAuthorizationHeadersAsync keeps the token in the base-class field
 * _obsaDexAccessToken and fetches a new one through GetObsaDexAccessTokenAsync only when none is
 * held or it is near expiry. The optional ObsaDex id is used in one of two ways, chosen by
 * IsLegacyTokenProvider: on the legacy path it goes into the token request and salts the hashed
 * secret, otherwise it is sent as an on-behalf-of header. RefreshAccessTokenAsync requests a new
 * token but does not store it in that field.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.OAuth
{
    public class ClientCredentialAccessTokenProvider : AbstractTokenProvider
    {
        /// <summary>
        /// Optional id; when null or whitespace, neither the on-behalf-of header nor the id-salted
        /// secret is used.
        /// </summary>
        private readonly string _obsadexId;

        [Obsolete("This is only used to support legacy ObsaDex STS.  When migrating to Auth0 you should be using OAuthClientConfig.")]
        public ClientCredentialAccessTokenProvider(AccessTokenRequestConfig config, HttpClient httpClient, string obsadexId) : this(config, httpClient)
        {
            _obsadexId = obsadexId;
        }

        [Obsolete("This is only used to support legacy ObsaDex STS.  When migrating to Auth0 you should be using OAuthClientConfig.")]
        public ClientCredentialAccessTokenProvider(AccessTokenRequestConfig config, HttpClient httpClient) : base(config, httpClient)
        {
        }

        public ClientCredentialAccessTokenProvider(OAuthClientConfig config, HttpClient httpClient, string obsadexId) : this(config, httpClient)
        {
            _obsadexId = obsadexId;
        }

        public ClientCredentialAccessTokenProvider(OAuthClientConfig config, HttpClient httpClient) : base(config, httpClient)
        {
        }

        public async override Task<AuthorizationHeaders> GetAuthorizationHeadersAsync()
        {
            // A token that will expire within 30 seconds is treated as stale, so a request sent
            // with it still has some time before the token runs out.
            if (_obsaDexAccessToken == null || _obsaDexAccessToken.WillBeExpiredIn(TimeSpan.FromSeconds(30)))
            {
                _obsaDexAccessToken = await GetObsaDexAccessTokenAsync().ConfigureAwait(false);
            }

            var headers = new AuthorizationHeaders(_obsaDexAccessToken);
            // On the legacy path the id is already part of the token request, so the on-behalf-of
            // header is added only on the non-legacy path.
            if (!string.IsNullOrWhiteSpace(_obsadexId) && !IsLegacyTokenProvider())
            {
                headers.SetOnBehalfOf(_obsadexId);
            }
            return headers;
        }

        protected override async Task<ObsaDexAccessToken> GetObsaDexAccessTokenAsync()
        {
            var request = new TokenRequest
            {
                ClientId = _clientId,
                GrantType = "client_credentials",
                Scopes = _scopes,
                Audience = _audience
            };
            request.ClientSecret = _clientSecret;

            // Legacy requests send the id and replace the secret with HashUtils' SHA-512 of secret
            // plus id, computed over UTF-16 bytes and written as dash-separated hex; for secret
            // "s" and id "42" the hashed input is "s42".
            if (!string.IsNullOrWhiteSpace(_obsadexId) && IsLegacyTokenProvider())
            {
                request.ObsaDexId = _obsadexId;
                request.ClientSecret = HashUtils.HashStringWithSHA512(_clientSecret + _obsadexId);
            }

            try
            {
                using (var result = await HttpClient.ExecuteFormDataRequestAsync<TokenResponse>(
                    _accessTokenUrl, 
                    request.ToFormData(ScopesDelimiter),
                    timeout: Timeout).ConfigureAwait(false))
                {
                    // The body is checked for error content even when the call itself succeeded,
                    // with the id passed along as context, before it is converted to a token.
                    HandleErrorsFromResponse(result.Response.Content.AsString(), _obsadexId);

                    return ObsaDexAccessTokenHelper.ConvertFromStsTokenResponseBody(result.Body);
                }
            }
            catch (HttpOperationException ex)
            {
                // HandleErrorsFromResponse gets the first chance to throw a more specific
                // exception; if it returns, the failure is wrapped in a generic exception that
                // keeps the original.
                HandleErrorsFromResponse(ex.Response.Content);
                throw new UnexpectedServerResponseException($"Unexpected response. Response Content: {ex.Response.Content}", ex);
            }
        }

        public async override Task<ObsaDexAccessToken> RefreshAccessTokenAsync()
        {
            return await GetObsaDexAccessTokenAsync().ConfigureAwait(false);
        }
    }
}
