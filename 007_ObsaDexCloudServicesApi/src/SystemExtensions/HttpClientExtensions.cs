using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
#pragma warning disable CA1031 // Do not catch general exception types

namespace ObsaDex.CloudServices.Api.SystemExtensions
{
    public static class HttpClientExtensions
    {
        /// <summary>
        /// Gets the serialization settings.
        /// </summary>
        /// <value>
        /// The serialization settings.
        /// </value>
        public static Newtonsoft.Json.JsonSerializerSettings SerializationSettings =
            new Newtonsoft.Json.JsonSerializerSettings
            {
                Formatting = Newtonsoft.Json.Formatting.Indented,
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
            };

        /// <summary>
        /// Sends the request and returns a string response.
        /// </summary>
        /// <param name="client">Required. The client to use to execute request.</param>
        /// <param name="requestUri">Required. The Uri to execute request on.</param>
        /// <param name="method">Required. The HTTP method to use.</param>
        /// <param name="serializableBody">Optional. The request body, which will be serialized to json if not null.</param>
        /// <param name="accessTokenProvider">Optional. The access token provider to use to add auth headers to the request. If null, no auth headers will be sent.</param>
        /// <param name="additionalHeaders">Optional. The additional headers to add to request. If null, no additional headers will be sent.
        /// If there are additional headers passed in that are already in the request message, they will overwrite that header with the new value.</param>
        /// <param name="timeout">Optional. The timeout to wait for a response. If not set, the default HttpClient timeout is used.</param>
        /// <param name="exceptionTranslator">Optional. Function to translate custom impl. exceptions.</param>
        /// <returns>Returns the HTTP response is a string.</returns>
        public static async Task<HttpOperationResponse<string>> ExecuteRequestAsync(
            this HttpClient client,
            Uri requestUri,
            HttpMethod method,
            object serializableBody = null,
            OAuth.IOauth2AccessTokenProvider accessTokenProvider = null,
            IList<(string header, string value)> additionalHeaders = null,
            TimeSpan? timeout = default,
            Func<HttpOperationException, Exception> exceptionTranslator = null)
        {
            return await ExecuteRequestAsync<string>(
                client: client,
                requestUri: requestUri,
                method: method,
                serializableBody: serializableBody,
                accessTokenProvider: accessTokenProvider,
                additionalHeaders: additionalHeaders,
                timeout: timeout,
                exceptionTranslator: exceptionTranslator)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Sends the request and returns a response of type T.
        /// </summary>
        /// <param name="client">Required. The client to use to execute request.</param>
        /// <param name="requestUri">Required. The Uri to execute request on.</param>
        /// <param name="method">Required. The HTTP method to use.</param>
        /// <param name="serializableBody">Optional. The request body, which will be serialized to json if not null.</param>
        /// <param name="accessTokenProvider">Optional. The access token provider to use to add auth headers to the request. If null, no auth headers will be sent.</param>
        /// <param name="additionalHeaders">Optional. The additional headers to add to request. If null, no additional headers will be sent.
        /// If there are additional headers passed in that are already in the request message, they will overwrite that header with the new value.</param>
        /// <param name="timeout">Optional. The timeout to wait for a response. If not set, the default HttpClient timeout is used.</param>
        /// <param name="exceptionTranslator">Optional. Function to translate custom impl. exceptions.</param>
        /// <returns>Returns the HTTP response deserialized into type T.</returns>
        public static async Task<HttpOperationResponse<T>> ExecuteRequestAsync<T>(
            this HttpClient client,
            Uri requestUri,
            HttpMethod method,
            object serializableBody = null,
            OAuth.IOauth2AccessTokenProvider accessTokenProvider = null,
            IList<(string header, string value)> additionalHeaders = null,
            TimeSpan? timeout = default,
            Func<HttpOperationException, Exception> exceptionTranslator = null)
        {
            HttpRequestMessage request = null;
            HttpResponseMessage response = null;

            try
            {
                request = new HttpRequestMessage(method, requestUri)
                    .AddAdditionalRequestHeaders(additionalHeaders);
                await AddAuthHeadersAsync(request, accessTokenProvider)
                    .ConfigureAwait(false);
                var requestContent = AddRequestBody(serializableBody, request);

                using (var cts = new CancellationTokenSource())
                {
                    if (timeout.HasValue)
                    {
                        cts.CancelAfter(timeout.Value);
                    }

                    response = await client
                        .SendAsync(request, cts.Token)
                        .ConfigureAwait(false);
                }

                var result = new HttpOperationResponse<T>
                {
                    Request = request,
                    Response = response
                };

                var responseContent = response.Content != null
                ? await response.Content.ReadAsStringAsync().ConfigureAwait(false)
                : string.Empty;

                if (response.IsSuccessStatusCode)
                {
                    try
                    {
                        result.Body = Microsoft.Rest.Serialization.SafeJsonConvert.DeserializeObject<T>(responseContent);
                        return result;
                    }
                    catch (Newtonsoft.Json.JsonException exception)
                    {
                        // The response type was actually a string, so return it.
                        if (typeof(T) == typeof(string))
                        {
                            result.Body = (T)(object)responseContent;
                            return result;
                        }

                        request.Dispose();
                        response?.Dispose();
                        throw new SerializationException("Unable to deserialize the response.", responseContent, exception);
                    }
                }
                else
                {
                    try
                    {
                        var toThrow = InternalTranslateException(
                            exceptionTranslator,
                            new HttpOperationException(
                                string.Format("Operation returned a failure status code '{0}'", response.StatusCode))
                            {
                                Request = new HttpRequestMessageWrapper(request, requestContent),
                                Response = new HttpResponseMessageWrapper(response, responseContent)
                            });

                        if (toThrow != null)
                        {
                            throw toThrow;
                        }

                        return result;
                    }
                    finally
                    {
                        request.Dispose();
                        response?.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                request?.Dispose();
                response?.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Sends the request and returns a string response.
        /// </summary>
        /// <param name="client">Required. The client to use to execute request.</param>
        /// <param name="requestUri">Required. The Uri to execute request on.</param>
        /// <param name="formData">Required. The data to be sent in the form body of request.</param>
        /// <param name="accessTokenProvider">Optional. The access token provider to use to add auth headers to the request. If null, no auth headers will be sent.</param>
        /// <param name="additionalHeaders">Optional. The additional headers to add to request. If null, no additional headers will be sent.
        /// If there are additional headers passed in that are already in the request message, they will overwrite that header with the new value.</param>
        /// <param name="timeout">Optional. The timeout to wait for a response. If not set, the default HttpClient timeout is used.</param>
        /// <param name="exceptionTranslator">Optional. Function to translate custom impl. exceptions.</param>
        /// <returns>Returns the HTTP response's content as a string.</returns>
        public static async Task<HttpOperationResponse<string>> ExecuteFormDataRequestAsync(
            this HttpClient client,
            Uri requestUri,
            IEnumerable<KeyValuePair<string, string>> formData,
            OAuth.IOauth2AccessTokenProvider accessTokenProvider = null,
            IList<(string header, string value)> additionalHeaders = null,
            TimeSpan? timeout = default,
            Func<HttpOperationException, Exception> exceptionTranslator = null)
        {
            return await ExecuteFormDataRequestAsync<string>(
                client: client,
                requestUri: requestUri,
                formData: formData,
                accessTokenProvider: accessTokenProvider,
                additionalHeaders: additionalHeaders,
                timeout: timeout,
                exceptionTranslator: exceptionTranslator)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Sends the request and returns a response deserialized into type T.
        /// </summary>
        /// <param name="client">Required. The client to use to execute request.</param>
        /// <param name="requestUri">Required. The Uri to execute request on.</param>
        /// <param name="formData">Required. The data to be sent in the form body of request.</param>
        /// <param name="accessTokenProvider">Optional. The access token provider to use to add auth headers to the request. If null, no auth headers will be sent.</param>
        /// <param name="additionalHeaders">Optional. The additional headers to add to request. If null, no additional headers will be sent.
        /// If there are additional headers passed in that are already in the request message, they will overwrite that header with the new value.</param>
        /// <param name="timeout">Optional. The timeout to wait for a response. If not set, the default HttpClient timeout is used.</param>
        /// <param name="exceptionTranslator">Optional. Function to translate custom impl. exceptions.</param>
        /// <returns>Returns the HTTP response's content a deserialized into a type T.</returns>
        public static async Task<HttpOperationResponse<T>> ExecuteFormDataRequestAsync<T>(
            this HttpClient client,
            Uri requestUri,
            IEnumerable<KeyValuePair<string, string>> formData,
            OAuth.IOauth2AccessTokenProvider accessTokenProvider = null,
            IList<(string header, string value)> additionalHeaders = null,
            TimeSpan? timeout = default,
            Func<HttpOperationException, Exception> exceptionTranslator = null)
        {
            var formBody = new FormUrlEncodedContent(formData);

            return await InternalFormRequestAsync<T>(client, requestUri, method: HttpMethod.Post, formBody, accessTokenProvider, additionalHeaders, timeout, exceptionTranslator).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends the request, as a file upoad request, and returns a string response.
        /// </summary>
        /// <param name="client">Required. The client to use to execute request.</param>
        /// <param name="requestUri">Required. The Uri to execute request on.</param>
        /// <param name="formData">Required. The data to be sent in the form body of request.  Form files should be sent as a byte array in the Item3 tuple prop and normal strings/values in the Item2 tuple prop.</param>
        /// <param name="accessTokenProvider">Optional. The access token provider to use to add auth headers to the request. If null, no auth headers will be sent.</param>
        /// <param name="additionalHeaders">Optional. The additional headers to add to request. If null, no additional headers will be sent.
        /// If there are additional headers passed in that are already in the request message, they will overwrite that header with the new value.</param>
        /// <param name="timeout">Optional. The timeout to wait for a response. If not set, the default HttpClient timeout is used.</param>
        /// <param name="exceptionTranslator">Optional. Function to translate custom impl. exceptions.</param>
        /// <returns>Returns the HTTP response's content as a string.</returns>
        public static async Task<HttpOperationResponse<string>> ExecuteFileUploadRequestAsync(
            this HttpClient client,
            Uri requestUri,
            HttpMethod method,
            IEnumerable<(string name, string fileName, object content)> formData,
            OAuth.IOauth2AccessTokenProvider accessTokenProvider = null,
            IList<(string header, string value)> additionalHeaders = null,
            TimeSpan? timeout = default,
            Func<HttpOperationException, Exception> exceptionTranslator = null)
        {
            return await ExecuteFileUploadRequestAsync<string>(
                client: client,
                requestUri: requestUri,
                method: method,
                formData: formData,
                accessTokenProvider: accessTokenProvider,
                additionalHeaders: additionalHeaders,
                timeout: timeout,
                exceptionTranslator: exceptionTranslator)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Sends the request, as a file upoad request, and returns a response deserialized into type T.
        /// </summary>
        /// <param name="client">Required. The client to use to execute request.</param>
        /// <param name="requestUri">Required. The Uri to execute request on.</param>
        /// <param name="formData">Required. The data to be sent in the form body of request.  Form files should be sent as a byte array in the Item3 tuple prop and normal strings/values in the Item2 tuple prop.</param>
        /// <param name="accessTokenProvider">Optional. The access token provider to use to add auth headers to the request. If null, no auth headers will be sent.</param>
        /// <param name="additionalHeaders">Optional. The additional headers to add to request. If null, no additional headers will be sent.
        /// If there are additional headers passed in that are already in the request message, they will overwrite that header with the new value.</param>
        /// <param name="timeout">Optional. The timeout to wait for a response. If not set, the default HttpClient timeout is used.</param>
        /// <param name="exceptionTranslator">Optional. Function to translate custom impl. exceptions.</param>
        /// <returns>Returns the HTTP response's content a deserialized into a type T.</returns>
        public static async Task<HttpOperationResponse<T>> ExecuteFileUploadRequestAsync<T>(
            this HttpClient client,
            Uri requestUri,
            HttpMethod method,
            IEnumerable<(string name, string fileName, object content)> formData,
            OAuth.IOauth2AccessTokenProvider accessTokenProvider = null,
            IList<(string header, string value)> additionalHeaders = null,
            TimeSpan? timeout = default,
            Func<HttpOperationException, Exception> exceptionTranslator = null)
        {
            var formBody = new MultipartFormDataContent();

            foreach (var part in formData)
            {
                if (part.content is byte[] fileBytes)
                {
                    formBody.Add(new ByteArrayContent(fileBytes), part.name, part.fileName);
                }
                else
                {
                    formBody.Add(new StringContent(part.content?.ToString() ?? string.Empty), part.name);
                }
            }

            return await InternalFormRequestAsync<T>(client, requestUri, method: method, formBody, accessTokenProvider, additionalHeaders, timeout, exceptionTranslator).ConfigureAwait(false);
        }

        private static async Task<HttpOperationResponse<T>> InternalFormRequestAsync<T>(
            HttpClient client,
            Uri requestUri,
            HttpMethod method,
            HttpContent formBody,
            OAuth.IOauth2AccessTokenProvider accessTokenProvider,
            IList<(string header, string value)> additionalHeaders,
            TimeSpan? timeout,
            Func<HttpOperationException, Exception> exceptionTranslator)
        {
            HttpRequestMessage request = null;
            HttpResponseMessage response = null;
            try
            {
                request = new HttpRequestMessage(method, requestUri)
                    .AddAdditionalRequestHeaders(additionalHeaders);
                await AddAuthHeadersAsync(request, accessTokenProvider)
                    .ConfigureAwait(false);
                request.Content = formBody;
                var requestContent = await formBody.ReadAsStringAsync().ConfigureAwait(false);

                using (var cts = new CancellationTokenSource())
                {
                    if (timeout.HasValue)
                    {
                        cts.CancelAfter(timeout.Value);
                    }

                    response = await client
                        .SendAsync(request, cts.Token)
                        .ConfigureAwait(false);
                }

                var result = new HttpOperationResponse<T>
                {
                    Request = request,
                    Response = response
                };

                var responseContent = response.Content != null
                ? await response.Content.ReadAsStringAsync().ConfigureAwait(false)
                : string.Empty;

                if (response.IsSuccessStatusCode)
                {
                    try
                    {
                        result.Body = Microsoft.Rest.Serialization.SafeJsonConvert.DeserializeObject<T>(responseContent);
                        return result;
                    }
                    catch (Newtonsoft.Json.JsonException exception)
                    {
                        // The response type was actually a string, so return it.
                        if (typeof(T) == typeof(string))
                        {
                            result.Body = (T)(object)responseContent;
                            return result;
                        }

                        request.Dispose();
                        response?.Dispose();
                        throw new SerializationException("Unable to deserialize the response.", responseContent, exception);
                    }
                }
                else
                {
                    try
                    {
                        var toThrow = InternalTranslateException(
                            exceptionTranslator,
                            new HttpOperationException(
                                string.Format("Operation returned a failure status code '{0}'", response.StatusCode))
                            {
                                Request = new HttpRequestMessageWrapper(request, requestContent),
                                Response = new HttpResponseMessageWrapper(response, responseContent)
                            });

                        if (toThrow != null)
                        {
                            throw toThrow;
                        }

                        return result;
                    }
                    finally
                    {
                        request.Dispose();
                        response?.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                request?.Dispose();
                response?.Dispose();
                throw;
            }
        }

        public static HttpRequestMessage AddAdditionalRequestHeaders(
            this HttpRequestMessage request,
            IList<(string header, string value)> additionalHeaders)
        {
            if (additionalHeaders == null)
            {
                return request;
            }

            foreach ((string header, string value) in additionalHeaders)
            {
                if (request.Headers.Contains(header))
                {
                    request.Headers.Remove(header);
                }

                request.Headers.TryAddWithoutValidation(header, value);
            }

            return request;
        }

        private static async Task AddAuthHeadersAsync(
            HttpRequestMessage request,
            OAuth.IOauth2AccessTokenProvider accessTokenProvider)
        {
            if (accessTokenProvider != null)
            {
                var authHeaders = await accessTokenProvider
                    .GetAuthorizationHeadersAsync()
                    .ConfigureAwait(false);

                authHeaders.PopulateRequestHeaders(request);
            }
        }

        private static string AddRequestBody(
            object serializableBody,
            HttpRequestMessage request)
        {
            string requestContent = null;

            if (serializableBody != null)
            {
                requestContent = Microsoft.Rest.Serialization.SafeJsonConvert
                    .SerializeObject(serializableBody, SerializationSettings);

                request.Content = new StringContent(requestContent, Encoding.UTF8);

                request.Content.Headers.ContentType = MediaTypeHeaderValue
                    .Parse("application/json; charset=utf-8");
            }

            return requestContent;
        }

        private static Exception InternalTranslateException(Func<HttpOperationException, Exception> exceptionTranslator, HttpOperationException ex)
        {
            if (exceptionTranslator != null)
            {
                return exceptionTranslator.Invoke(ex);
            }

            return ex;
        }
    }
}
