/*
 * Requests sign-in tokens from an STS by POSTing to the SignInToken endpoint under the OAuth
 * version path, authenticating through the supplied access-token provider. Both the plain and
 * domain-restricted calls return the token read from the response body. A 403 becomes
 * UnauthorizedException and any other HTTP failure becomes UnexpectedServerResponseException, with
 * the original kept as inner exception. The domain-restricted variant adds
 * domain_restricted_session=true and, when given a non-blank restriction, a
 * session_authorization_restriction parameter.
 */
using System;
using System.Net.Http;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.SystemExtensions;
using ObsaDex.CloudServices.Api.Apis.Errors;

namespace ObsaDex.CloudServices.Api.OAuth
{
    public class SignInTokenApi : ISignInTokenApi
    {
        private const string SignInTokenPath = "SignInToken";

        private readonly IOauth2AccessTokenProvider _accessTokenProvider;
        private readonly HttpClient _httpClient;
        private readonly Uri _baseUrl;

        public SignInTokenApi(IOauth2AccessTokenProvider accesstokenProvider, string stsBaseUrl, HttpClient httpClient)
        {
            _accessTokenProvider = accesstokenProvider;
            _httpClient = httpClient;
            // The version path ends with a slash, so resolving the relative "SignInToken" against
            // this base appends it after "31-V2/" instead of replacing that segment.
            _baseUrl = new Uri(stsBaseUrl + OAuthConstants.OAuthVersionPath);
        }
          
        public async Task<ObsaDexSignInToken> GetSignInTokenAsync()
        {
            var url = new Uri(_baseUrl, SignInTokenPath);
            try
            { 
                // The POST carries no body; the access-token provider supplies the authorization
                // for the call.
                using (var response = await _httpClient.ExecuteRequestAsync<ObsaDexSignInToken>(url, HttpMethod.Post, null, _accessTokenProvider).ConfigureAwait(false))
                {
                    return response.Body;
                }
            }
            catch (HttpOperationException ex)
            {
                if (ex.Response.StatusCode == HttpStatusCode.Forbidden) throw new UnauthorizedException("Server returned a forbidden status code to SignInToken call.", ex);
                throw new UnexpectedServerResponseException($"Server returned unexpected status code of {ex.Response.StatusCode} to SignInToken call.", ex);
            }
        }

        public async Task<ObsaDexSignInToken> GetDomainRestrictedSigninTokenAsync()
        {
            // An empty restriction makes the overload skip the session_authorization_restriction
            // parameter, leaving only domain_restricted_session=true.
            return await GetDomainRestrictedSigninTokenAsync(string.Empty).ConfigureAwait(false);
        }

        public async Task<ObsaDexSignInToken> GetDomainRestrictedSigninTokenAsync(string sessionAuthorizationRestriction)
        {
            var url = new Uri(_baseUrl, SignInTokenPath).AddQueryString("domain_restricted_session", "true");
            if (!String.IsNullOrWhiteSpace(sessionAuthorizationRestriction))
            {
                // Blank or whitespace restrictions are left out rather than sent as empty values.
                url = url.AddQueryString("session_authorization_restriction", sessionAuthorizationRestriction);
            }
            try
            { 
                using (var response = await _httpClient.ExecuteRequestAsync<ObsaDexSignInToken>(url, HttpMethod.Post, null, _accessTokenProvider).ConfigureAwait(false))
                {
                    return response.Body;
                }
            }
            catch (HttpOperationException ex)
            {
                if (ex.Response.StatusCode == HttpStatusCode.Forbidden) throw new UnauthorizedException("Server returned a forbidden status code to SignInToken call.", ex);
                throw new UnexpectedServerResponseException($"Server returned unexpected status code of {ex.Response.StatusCode} to SignInToken call.", ex);
            }
        }
    }
}
