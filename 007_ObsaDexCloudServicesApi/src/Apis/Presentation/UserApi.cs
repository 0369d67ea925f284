/*
 * Wraps user endpoints: provisioning a user either by ObsaDex id or by email and display name, and
 * reading the profile. Both provisioning variants POST a ProvisionUserRequest to "api/v1/user/"
 * through one private method, differing only in which fields they fill. All calls use the injected
 * token provider and map HTTP failures through TranslateException.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    using Microsoft.Rest;
    using Model;
    using OAuth;
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;
    using SystemExtensions;

    public class UserApi : IUserApi
    {
        private readonly IOauth2AccessTokenProvider _accessTokenProvider;
        private readonly HttpClient _httpClient;
        private readonly Uri _userApiBaseUrl;

        public UserApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, HttpClient httpClient)
        {
            _accessTokenProvider = accessTokenProvider;
            _httpClient = httpClient;
            _userApiBaseUrl = new Uri(new Uri(config.BaseUrl), $"api/v1/user/");
        }

        /// <inheritdoc />
        public async Task<bool> EnsureUserIsProvisionedByObsaDexIdAsync(string obsaDexId)
        {
            var provisionUserRequest = new ProvisionUserRequest
            {
                ObsaDexId = obsaDexId
            };

            var response = await EnsureUserIsProvisionedInternalAsync(provisionUserRequest).ConfigureAwait(false);

            // The response is not inspected. True is returned whenever the POST completes, and any
            // failure arrives as the translated exception instead of false.
            return true;
        }

        /// <inheritdoc />
        public async Task<ProvisionUserResponse> EnsureUserIsProvisionedAsync(string emailAddress, string displayName = null)
        {
            var provisionUserRequest = new ProvisionUserRequest
            {
                EmailAddress = emailAddress,
                DisplayName = displayName,
            };

            // Fields not set here, such as ObsaDexId, stay null in the request; displayName is
            // null when omitted.
            return await EnsureUserIsProvisionedInternalAsync(provisionUserRequest).ConfigureAwait(false);
        }

        public async Task<PresentProfile> GetProfileAsync()
        {
            // Resolves to "api/v1/user/profile"; no user id is sent in the URL.
            var url = new Uri(_userApiBaseUrl, "profile");

            var response = await _httpClient.ExecuteRequestAsync<PresentProfile>(url,
                HttpMethod.Get,
                accessTokenProvider: _accessTokenProvider,
                exceptionTranslator: TranslateException).ConfigureAwait(false);

            return response.Body;
        }

        private async Task<ProvisionUserResponse> EnsureUserIsProvisionedInternalAsync(ProvisionUserRequest request)
        {
            // Posts to the base URL itself, with no extra path segment.
            var response = await _httpClient.ExecuteRequestAsync<ProvisionUserResponse>( _userApiBaseUrl,
                HttpMethod.Post,
                request,
                _accessTokenProvider,
                exceptionTranslator: TranslateException).ConfigureAwait(false);
            return response.Body;
        }

        /// <summary>
        /// 401 becomes UnauthorizedUserException, 400 and 404 EntityNotFoundException, 422
        /// InvalidDataException, and everything else, including 403, becomes PresentApiException.
        /// InvalidDataException derives from Exception directly, so a PresentApiException handler
        /// does not catch it.
        /// </summary>
        private static Exception TranslateException(HttpOperationException ex)
        {
            switch (ex.Response.StatusCode)
            {
                case HttpStatusCode.Unauthorized:
                    return new UnauthorizedUserException($"user is not authorized. status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                case HttpStatusCode.BadRequest:
                case HttpStatusCode.NotFound:
                    return new EntityNotFoundException($"user was not found. status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                case (HttpStatusCode)422:
                    return new InvalidDataException($"data provided was not valid.  status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                default:
                    return new PresentApiException($"request failed. status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
            }
        }
    }
}
