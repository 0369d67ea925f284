/*
 * Helpers that read a response body without nulls and turn a failed response into the readable
 * message LibraryApi puts in its exceptions.
 */
using System.IO;
using Newtonsoft.Json;
using RestSharp;

namespace ObsaDex.CloudServices.Api.RestSharp
{
    public static class RestResponseExtensions
    {
        public static string Content(this IRestResponse response)
        {
            // A null body becomes an empty string, so deserializers and string formatting never
            // receive null.
            return response.Content ?? string.Empty;
        }

        public static string ToErrorString(this IRestResponse response)
        {
            return GetErrorString(response);
        }

        private static T Deserialize<T>(IRestResponse response) where T : new()
        {
            using (var sr = new StringReader(response.Content()))
            {
                var jsonSerializer = new JsonSerializer();
                return jsonSerializer.Deserialize<T>(new JsonTextReader(sr));
            }
        }

        /// <summary>
        /// First tries to read the body as an ApiErrorResponse to get its Message. A JsonException
        /// or a null result falls back to a message built from the status, its description and the
        /// raw body.
        /// </summary>
        public static string GetErrorString(IRestResponse response)
        {
            try
            {
                var apiErrorResponse = Deserialize<ApiErrorResponse>(response);

                if (apiErrorResponse != null)
                {
                    return
                        $"API failure occurred. errorMesage: {apiErrorResponse.Message} statusCode: {response.StatusCode} statusDescription: {response.StatusDescription}";
                }
            }
            catch (JsonException)
            {
            }

            var errorString =
                $"API failure occurred. apiCallStatus: {response.StatusCode} and status description: {response.StatusDescription}. statusDescription: {response.StatusDescription} content of response: {response.Content()}";

            return errorString;
        }
    }
}
