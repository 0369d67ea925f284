/*
 * Base class for OAuth2 token providers that keeps one cached access token and hands it out as
 * authorization headers. GetAuthorizationHeadersAsync goes through GetAccessTokenAsync, which asks
 * the subclass's GetObsaDexAccessTokenAsync for a first token and later refreshes it or fetches a
 * new one when it nears expiry. Refreshing posts a form to the token URL through the shared
 * HttpClient. Token server errors are parsed by AccessTokenErrorResponse and turned into typed
 * exceptions in HandleErrorsFromResponse. The two constructors decide the token URL and the scope
 * delimiter, either from legacy STS settings or from OAuthClientConfig.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.OAuth
{
    public abstract class AbstractTokenProvider : IOauth2AccessTokenProvider
    {
        protected string _clientId;
        protected string _clientSecret;
        protected Uri _accessTokenUrl;
        protected IEnumerable<string> _scopes;
        protected string _audience;
        /// <summary>
        /// Cached token shared by GetAccessTokenAsync and RefreshAccessTokenAsync; null until the
        /// first request succeeds.
        /// </summary>
        protected ObsaDexAccessToken _obsaDexAccessToken;
        private HttpClient _httpClient;
        protected string _offlineAccessScope = "offline_access";
        protected string _legacyAccessTokenPath = OAuthConstants.OAuthVersionPath + "Token";

        /// <summary>
        /// Gets or sets the timeout for any requests made by this provider to the OAuth Server to retrieve an access token.
        /// </summary>
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(5);

        /// <summary>
        /// Subclasses perform the full token request; it is used for the first token and whenever a
        /// refresh yields nothing.
        /// </summary>
        protected abstract Task<ObsaDexAccessToken> GetObsaDexAccessTokenAsync();

        /// <summary>
        /// Get-only, so its value comes from the constructors: space for OAuthClientConfig and
        /// path-bearing STS URLs, comma for legacy root URLs.
        /// </summary>
        protected virtual string ScopesDelimiter { get; }

        public HttpClient HttpClient {
            get { return _httpClient; }
            // Null is refused here, but the constructors store whatever HttpClient they are given,
            // null included.
            set { _httpClient = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        public string ClientId {
            get { return _clientId; }
        }

        [Obsolete("This is only used to support legacy ObsaDex STS.  When migrating to Auth0 you should be using OAuthClientConfig.")]
        protected AbstractTokenProvider(AccessTokenRequestConfig config, HttpClient httpClient)
        {
            _clientId = config.ClientId;
            _clientSecret = config.ClientSecret;
            var uri = new Uri(config.StsBaseUrl);
            // A base URL with no path has AbsolutePath "/" (length 1), so the legacy token path is
            // appended; any longer path is taken as the full token endpoint.
            _accessTokenUrl = uri.AbsolutePath.Length > 1 ? uri : new Uri(uri, _legacyAccessTokenPath);
            // Uses the same path test as the line above, so the delimiter always follows the kind
            // of endpoint chosen.
            ScopesDelimiter = uri.AbsolutePath.Length > 1 ? ScopesDelimiters.Space : ScopesDelimiters.Comma;
            _scopes = config.Scopes;
            _httpClient = httpClient;
            _audience = config.Audience;
        }

        protected AbstractTokenProvider(OAuthClientConfig config, HttpClient httpClient)
        {
            _clientId = config.ClientId;
            _clientSecret = config.ClientSecret;
            _accessTokenUrl = config.TokenUrl;
            ScopesDelimiter = ScopesDelimiters.Space;
            _httpClient = httpClient;
            _audience = config.Audience;
        }

        public virtual async Task<ObsaDexAccessToken> RefreshAccessTokenAsync()
        {

            // Without a cached refresh token, null is returned so GetAccessTokenAsync falls back
            // to a full token request.
            if (string.IsNullOrWhiteSpace(_obsaDexAccessToken?.RefreshToken))
            {
                return null;
            }

            var request = new TokenRequest
            {
                RefreshToken = _obsaDexAccessToken.RefreshToken,
                ClientId = _clientId,
                ClientSecret = _clientSecret,
                GrantType = "refresh_token",
                Scopes = _scopes,
                Audience = _audience
            };

            try
            {
                // Posts the refresh grant as URL-encoded form data, with scopes joined by
                // ScopesDelimiter and bounded by Timeout.
                using (var response = await HttpClient
                       .ExecuteFormDataRequestAsync<TokenResponse>(
                           _accessTokenUrl,
                           request.ToFormData(ScopesDelimiter),
                           timeout: Timeout)
                       .ConfigureAwait(false))
                {
                    // The body is checked for error fields even on a success status, before the
                    // token is converted and cached.
                    HandleErrorsFromResponse(response.Response.Content.AsString());
                    _obsaDexAccessToken = ObsaDexAccessTokenHelper.ConvertFromStsTokenResponseBody(response.Body);
                    return _obsaDexAccessToken;
                }
            }
            catch (HttpOperationException ex)
            {
                // A mapped error throws its typed exception here; if HandleErrorsFromResponse
                // returns, the next line throws a generic one carrying the body.
                HandleErrorsFromResponse(ex.Response.Content);
                throw new UnexpectedServerResponseException("Unexpected response. Response Content: " + ex.Response.Content, ex);
            }
        }

        public virtual async Task<AuthorizationHeaders> GetAuthorizationHeadersAsync()
        {
            return new AuthorizationHeaders(await GetAccessTokenAsync().ConfigureAwait(false));
        }

        /// <summary>
        /// Returns the cached token unless it is missing or will expire within 30 seconds; the
        /// result is stored back in the cache.
        /// </summary>
        protected async Task<ObsaDexAccessToken> GetAccessTokenAsync()
        {
            if (_obsaDexAccessToken == null)
            {
                var requestedAccessToken = await GetObsaDexAccessTokenAsync().ConfigureAwait(false);
                _obsaDexAccessToken = requestedAccessToken;
                return requestedAccessToken;
            }

            // Example: a token expiring in 20 seconds is renewed now; one expiring in 45 seconds
            // is returned as is.
            if (_obsaDexAccessToken.WillBeExpiredIn(TimeSpan.FromSeconds(30)))
            {
                // A null refresh result, such as when no refresh token exists, triggers a full
                // request from the subclass.
                var refreshedAccessToken = await RefreshAccessTokenAsync().ConfigureAwait(false)
                    ?? await GetObsaDexAccessTokenAsync().ConfigureAwait(false);
                _obsaDexAccessToken = refreshedAccessToken;
                return refreshedAccessToken;
            }

            return _obsaDexAccessToken;
        }

        /// <summary>
        /// Returns only when the body parses to NoError; every other outcome throws. userIdentifier
        /// appears only in the authentication-failure message.
        /// </summary>
        protected static void HandleErrorsFromResponse(string responseContent, string userIdentifier = null)
        {
            var errorResponse = AccessTokenErrorResponse.Parse(responseContent);
            if (errorResponse.Error == AccessTokenError.NoError)
            {
                return;
            }
            if (errorResponse.Error == AccessTokenError.InvalidRequest)
            {
                // Credential details map to AuthenticationFailedException, invalid scope maps to
                // InvalidScopeException, and any other detail, or none, is treated as unexpected.
                switch (errorResponse.ErrorDetail)
                {
                    case AccessTokenErrorDetail.InvalidCredentials:
                    case AccessTokenErrorDetail.UserUsesGoogleCredentials:
                    case AccessTokenErrorDetail.UserUsesTwitterCredentials:
                        throw new AuthenticationFailedException("Authentication failed for user. User identifier: '" + userIdentifier + "'. Response: " + Newtonsoft.Json.JsonConvert.SerializeObject(errorResponse));
                    case AccessTokenErrorDetail.InvalidScope:
                        throw new InvalidScopeException("Requested scope was incorrect. Response content: " + responseContent);
                    default:
                        throw new UnexpectedServerResponseException("Something unexpected went wrong with Access Token request. Response content: " + responseContent);
                }
            }
            if (errorResponse.Error == AccessTokenError.InvalidClient)
            {
                throw new InvalidClientException("Client id or secret was invalid. Response content: " + responseContent);
            }
            if (errorResponse.Error == AccessTokenError.InvalidGrant)
            {
                throw new InvalidGrantException("Requested scope was invalid. Response content: " + responseContent);
            }

            throw new UnexpectedServerResponseException("Something unexpected went wrong with Access Token request. Response content: " + responseContent);
        }

        /// <summary>
        /// Legacy means the token URL contains the appended legacy path, which is the case the
        /// first constructor sets up for root URLs.
        /// </summary>
        protected bool IsLegacyTokenProvider()
        {
            return _accessTokenUrl.AbsoluteUri.Contains(_legacyAccessTokenPath);
        }
    }
}
