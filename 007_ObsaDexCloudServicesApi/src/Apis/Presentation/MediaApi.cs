/*
 * Wraps the v3 media endpoints: creating, fetching, completing and deleting media identified by
 * hash. Each call goes through the HttpClient request helper with the injected token provider. It
 * then requires one exact success status (201, 200, 202 or 204) and throws MediaApiException on
 * any other. A 404 maps to MediaNotFoundException, which DeleteAsync absorbs, so deleting missing
 * media succeeds quietly.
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

    /// <inheritdoc />
    public class MediaApi : IMediaApi
    {
        private readonly IOauth2AccessTokenProvider _accessTokenProvider;
        private readonly HttpClient _httpClient;
        private readonly Uri _mediaApiBaseUrl;

        public MediaApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, HttpClient httpClient)
        {
            _accessTokenProvider = accessTokenProvider;
            _httpClient = httpClient;
            // Trailing slash keeps the hash appended after "media/" when URLs are built from this
            // base.
            _mediaApiBaseUrl = new Uri(new Uri(config.BaseUrl), "api/v3/media/");
        }

        /// <inheritdoc />
        public async Task<BaseMediaDto> CreateAsync(CreateMediaRequest createMediaRequest)
        {
            var response = await _httpClient.ExecuteRequestAsync<BaseMediaDto>(_mediaApiBaseUrl,
                HttpMethod.Post,
                serializableBody: createMediaRequest,
                accessTokenProvider: _accessTokenProvider,
                exceptionTranslator: TranslateException).ConfigureAwait(false);

            // Only 201 Created counts as success. A 200 would still throw here even though the
            // helper returned normally, and that exception carries no inner exception.
            if (response.Response.StatusCode != HttpStatusCode.Created)
            {
                throw new MediaApiException($"Failed to create media, response status: {response.Response.StatusCode} content: {response.Response.Content}");
            }

            return response.Body;
        }

        /// <inheritdoc />
        public async Task<BaseMediaDto> GetAsync(string hash)
        {
            // The hash becomes the last path segment, so "abc" gives "api/v3/media/abc"; an empty
            // hash targets the base itself.
            var url = new Uri(_mediaApiBaseUrl, hash);
            var response = await _httpClient.ExecuteRequestAsync<BaseMediaDto>(url,
                HttpMethod.Get,
                accessTokenProvider: _accessTokenProvider,
                exceptionTranslator: TranslateException).ConfigureAwait(false);

            if (response.Response.StatusCode != HttpStatusCode.OK)
            {
                throw new MediaApiException($"Failed to get media, response status: {response.Response.StatusCode} content: {response.Response.Content}");
            }

            return response.Body;
        }

        /// <inheritdoc />
        public async Task CompleteAsync(string hash, CompleteMediaRequest completeMediaRequest)
        {
            var url = new Uri(_mediaApiBaseUrl, $"{hash}");
            // The generic call needs a result type, but the body is never returned. Only the
            // status is checked, and 202 Accepted is the sole value that passes.
            var response = await _httpClient.ExecuteRequestAsync<BaseMediaDto>(url,
                HttpMethod.Put,
                completeMediaRequest,
                _accessTokenProvider,
                exceptionTranslator: TranslateException).ConfigureAwait(false);

            if (response.Response.StatusCode != HttpStatusCode.Accepted)
            {
                throw new MediaApiException($"Failed to complete media, response status: {response.Response.StatusCode} content: {response.Response.Content}");
            }
        }

        /// <inheritdoc />
        public async Task DeleteAsync(string hash)
        {
            var url = new Uri(_mediaApiBaseUrl, $"{hash}");
            try
            {
                var response = await _httpClient.ExecuteRequestAsync<BaseMediaDto>(url,
                    HttpMethod.Delete,
                    accessTokenProvider: _accessTokenProvider,
                    exceptionTranslator: TranslateException).ConfigureAwait(false);

                // 204 No Content is the only success status checked here.
                if (response.Response.StatusCode != HttpStatusCode.NoContent)
                {
                    throw new MediaApiException($"Failed to delete media, response status: {response.Response.StatusCode} content: {response.Response.Content}");
                }
            }
            catch (MediaNotFoundException)
            {
                // Deleting nonexistent media is a no-op
            }
        }

        /// <summary>
        /// 404 becomes MediaNotFoundException and every other failure becomes MediaApiException.
        /// Both wrap the original exception and quote the status and content, whatever the
        /// operation was.
        /// </summary>
        private static Exception TranslateException(HttpOperationException ex)
        {
            switch (ex.Response.StatusCode)
            {
                case HttpStatusCode.NotFound:
                    return new MediaNotFoundException($"Failed to get media, response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
                default:
                    return new MediaApiException($"Failed to get media, response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
            }
        }
    }
}
