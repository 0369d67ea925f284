/*
 * Extension methods that send a RestSharp request with a bearer token and set the client's
 * User-Agent. Both AuthenticateAndExecuteTaskAsync overloads follow the same steps: set the
 * User-Agent to include the provider's client id, fetch a token, add an Authorization header
 * unless one is present, then execute. They differ only in whether the response body is typed.
 * With a null provider, the request goes out without a token and the User-Agent is left unchanged.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using RestSharp;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api.RestSharp
{
    public static class RestClientExtensions
    {
        public static async Task<IRestResponse> AuthenticateAndExecuteTaskAsync(this IRestClient client, IRestRequest request, IOauth2AccessTokenProvider accessTokenProvider)
        {
            ObsaDexAccessToken accessToken = null;
            if (accessTokenProvider != null)
            {
                // Replaces the "unauthenticated" suffix set by RestClientFactory with the
                // provider's client id.
                PopulateUserAgent(client, accessTokenProvider);
                // Headers are fetched on every call. If the returned AccessToken is null, no
                // header is added.
                accessToken = (await accessTokenProvider.GetAuthorizationHeadersAsync().ConfigureAwait(false)).AccessToken;
            }

            // A header the caller already set, matched by name ignoring case, wins over the
            // provider's token.
            var authHeaderPresent = request.Parameters
                .Any(p => !string.IsNullOrWhiteSpace(p.Name) && p.Name.Equals("Authorization", StringComparison.OrdinalIgnoreCase));

            if (accessToken != null && !authHeaderPresent)
            {
                request.AddHeader("Authorization", "Bearer " + accessToken.AccessToken);
            }

            return await client.ExecuteTaskAsync(request).ConfigureAwait(false);
        }

        public static async Task<IRestResponse<T>> AuthenticateAndExecuteTaskAsync<T>(this IRestClient client, IRestRequest request, IOauth2AccessTokenProvider accessTokenProvider) where T : new()
        {
            ObsaDexAccessToken accessToken = null;
            if (accessTokenProvider != null)
            {
                PopulateUserAgent(client, accessTokenProvider);
                accessToken = (await accessTokenProvider.GetAuthorizationHeadersAsync().ConfigureAwait(false)).AccessToken;
            }

            var authHeaderPresent = request.Parameters
                                           .Any(p => !string.IsNullOrWhiteSpace(p.Name) && p.Name.Equals("Authorization", StringComparison.OrdinalIgnoreCase));

            if (accessToken != null && !authHeaderPresent)
            {
                request.AddHeader("Authorization", "Bearer " + accessToken.AccessToken);
            }

            // The body becomes T through the client's registered handlers; for clients built by
            // RestClientFactory these are NewtonSoftJsonDeserializer for the JSON content types.
            return await client.ExecuteTaskAsync<T>(request).ConfigureAwait(false);
        }

        /// <summary>
        /// Called by RestClientFactory before any token provider is known.
        /// </summary>
        public static void PopulateUserAgent(this IRestClient restClient)
        {
            var assembly = typeof(RestClientExtensions).GetTypeInfo().Assembly;

            // Only a concrete RestClient exposes a settable UserAgent here; other IRestClient
            // implementations are left as they are.
            if (restClient is RestClient rc)
            {
                rc.UserAgent = $"{assembly.GetTitle()} ({assembly.GetVersion()}) - unauthenticated";
            }
        }

        public static void PopulateUserAgent(this IRestClient restClient, IOauth2AccessTokenProvider tokenProvider)
        {
            // The result takes the form "<assembly full name> (<version>) - <client id>", with
            // "unauthenticated" in place of the id when there is no provider.
            var clientIdString = tokenProvider == null ? "unauthenticated" : tokenProvider.ClientId;
            var assembly = typeof(RestClientExtensions).GetTypeInfo().Assembly;

            if (restClient is RestClient rc)
            {
                rc.UserAgent = $"{assembly.GetTitle()} ({assembly.GetVersion()}) - {clientIdString}";
            }
        }
    }
}
