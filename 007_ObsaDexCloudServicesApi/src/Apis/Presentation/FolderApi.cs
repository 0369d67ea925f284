/*
 * Wraps the folder endpoints of the presentation service: creating a folder under an optional
 * parent, and fetching a user's root folder. Both calls build a URL under a base that is fixed at
 * construction. They send it through the shared HttpClient request helper with the caller's token
 * provider and return the deserialized FolderDto body. Failed HTTP responses are turned into this
 * package's exception types by TranslateException.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Microsoft.Rest;
    using OAuth;
    using SystemExtensions;

    public class FolderApi : IFolderApi
    {
        private readonly IOauth2AccessTokenProvider _accessTokenProvider;
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Ends in a slash so that relative parts such as "root" are appended after "folder/"
        /// instead of replacing it. If config.BaseUrl has a path without a trailing slash, its last
        /// segment is dropped when combined, as standard Uri resolution does.
        /// </summary>
        private readonly Uri _folderApiBaseUrl;
        private const string _rootFolder = "root";

        public FolderApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, HttpClient httpClient)
        {
            _accessTokenProvider = accessTokenProvider;
            _httpClient = httpClient;
            _folderApiBaseUrl = new Uri(new Uri(config.BaseUrl), $"api/v1/folder/");
        }

        public async Task<Model.FolderDto> CreateFolderAsync(string obsaDexId, string name, string parentFolderHash = null)
        {
            var createFolderRequest = new Model.CreateFolderRequest
            {
                ObsaDexId = obsaDexId,
                Name = name
            };

            // The parent hash becomes the last path segment, so it must be a plain segment. A
            // value starting with a slash would resolve from the host root, not under the folder
            // base.
            var url = new Uri(_folderApiBaseUrl, parentFolderHash);
            var response = await _httpClient.ExecuteRequestAsync<Model.FolderDto>(url,
                HttpMethod.Post,
                createFolderRequest,
                _accessTokenProvider,
                exceptionTranslator: TranslateException).ConfigureAwait(false);

            return response.Body;
        }

        public async Task<Model.FolderDto> GetRootFolderAsync(string obsaDexId)
        {
            // Resolves to "api/v1/folder/root" under the base, with the owner sent as the userId
            // query parameter.
            var url = new Uri(_folderApiBaseUrl, _rootFolder)
                .AddQueryString("userId", obsaDexId);

            var response = await _httpClient.ExecuteRequestAsync<Model.FolderDto>(url,
                HttpMethod.Get,
                accessTokenProvider: _accessTokenProvider,
                exceptionTranslator: TranslateException).ConfigureAwait(false);

            return response.Body;
        }

        /// <summary>
        /// 401 and 403 become UnauthorizedUserException, 400 and 404 both become
        /// EntityNotFoundException with the same message, and any other status becomes
        /// PresentApiException. Each keeps the original as inner exception and quotes the status
        /// and response content.
        /// </summary>
        private static Exception TranslateException(HttpOperationException ex)
        {
            switch (ex.Response.StatusCode)
            {
                case HttpStatusCode.Unauthorized:
                case HttpStatusCode.Forbidden:
                    return new UnauthorizedUserException($"user is not authorized. status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                case HttpStatusCode.BadRequest:
                    return new EntityNotFoundException($"folder was not found. status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                case HttpStatusCode.NotFound:
                    return new EntityNotFoundException($"folder was not found. status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);

                default:
                    return new PresentApiException($"request failed. status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
            }
        }
    }
}
