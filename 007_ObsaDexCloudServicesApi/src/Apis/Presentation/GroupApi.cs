/*
 * Wraps group endpoints: listing members, adding or removing a video by hash, and adding a member
 * by email with a role. Every call targets a path under "api/v1/group/{groupId}/", authenticates
 * through the injected token provider and routes HTTP failures through TranslateException. Only
 * the member listing reads a response body; the other calls discard the response once the request
 * completes.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    using Microsoft.Rest;
    using OAuth;
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;
    using SystemExtensions;

    public class GroupApi : IGroupApi
    {
        private readonly IOauth2AccessTokenProvider _accessTokenProvider;
        private readonly HttpClient _httpClient;
        private readonly Uri _apiBaseUrl;

        public GroupApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, HttpClient httpClient)
        {
            _accessTokenProvider = accessTokenProvider;
            _httpClient = httpClient;
            _apiBaseUrl = new Uri(new Uri(config.BaseUrl), $"api/v1/group/");
        }

        public async Task<List<Model.GroupMember>> GetGroupMembersAsync(string groupId)
        {
            // groupId is inserted as a path segment, so it must not contain slashes; with "g1" the
            // URL ends in "api/v1/group/g1/members".
            var url = new Uri(_apiBaseUrl, $"{groupId}/members");
            var response = await _httpClient.ExecuteRequestAsync<List<Model.GroupMember>>(url,
                HttpMethod.Get,
                accessTokenProvider: _accessTokenProvider,
                exceptionTranslator: TranslateException).ConfigureAwait(false);

            return response.Body;
        }

        public async Task AddMediaToGroupAsync(string hash, string groupId)
        {
            var url = new Uri(_apiBaseUrl, $"{groupId}/videos");
            // The anonymous object's property names form the fields of the request body sent to
            // the videos endpoint.
            var content = new
            {
                VideoHash  = hash
            };

            // The returned object is disposed at once and its contents are never inspected, so
            // success means only that the helper did not throw.
            using (await _httpClient.ExecuteRequestAsync(url,
                HttpMethod.Post,
                content,
                _accessTokenProvider,
                exceptionTranslator: TranslateException).ConfigureAwait(false))
            {
            }
        }

        public async Task RemoveMediaFromGroupAsync(string hash, string groupId)
        {
            var url = new Uri(_apiBaseUrl, $"{groupId}/videos");
            var content = new
            {
                VideoHash = hash
            };

            // Same body as the add call but sent with DELETE, so the video hash travels in the
            // body of a DELETE request rather than in the URL.
            using (await _httpClient.ExecuteRequestAsync(url,
                HttpMethod.Delete,
                content,
                _accessTokenProvider,
                exceptionTranslator: TranslateException).ConfigureAwait(false))
            {
            }
        }

        public async Task AddMemberToGroupAsync(string memberEmail, string role, string groupId)
        {
            var url = new Uri(_apiBaseUrl, $"{groupId}/members");
            // The role is passed through as given; this method does not check it against any set
            // of allowed values.
            var content = new
            {
                EmailAddress = memberEmail,
                RoleType = role
            };

            using (await _httpClient.ExecuteRequestAsync(url,
                HttpMethod.Post,
                content,
                _accessTokenProvider,
                exceptionTranslator: TranslateException).ConfigureAwait(false))
            {
            }
        }

        /// <summary>
        /// 409 becomes UserAlreadyInGroupException, 401 and 403 UnauthorizedUserException, 400 and
        /// 404 EntityNotFoundException, 422 ArgumentException and anything else
        /// PresentApiException. UserAlreadyInGroupException and ArgumentException do not derive
        /// from PresentApiException, so a catch for PresentApiException misses those two cases.
        /// </summary>
        private static Exception TranslateException(HttpOperationException ex)
        {
            switch (ex.Response.StatusCode)
            {
                case HttpStatusCode.Conflict:
                    return new UserAlreadyInGroupException($"user is already a group member. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
                case HttpStatusCode.Unauthorized:
                case HttpStatusCode.Forbidden:
                    return new UnauthorizedUserException($"user is not authorized. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
                case HttpStatusCode.BadRequest:
                case HttpStatusCode.NotFound:
                    return new EntityNotFoundException($"group was not found. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
                // HttpStatusCode has no named member for 422 here, so it is cast from the integer.
                case (HttpStatusCode)422:
                    return new ArgumentException($"media was not found. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
                default:
                    return new PresentApiException($"Request failed. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
            }
        }
    }
}
