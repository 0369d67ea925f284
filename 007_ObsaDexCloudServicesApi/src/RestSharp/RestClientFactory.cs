/*
 * Builds a RestClient for a base URI with an unauthenticated User-Agent and a single shared
 * Json.NET deserializer that handles three JSON content types.
 */
using System;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Deserializers;

namespace ObsaDex.CloudServices.Api.RestSharp
{
    public static class RestClientFactory
    {
        public static IRestClient Create(string baseUri)
        {
            // The string must be an absolute URI, or the Uri constructor throws
            // UriFormatException.
            return Create(new Uri(baseUri));
        }

        public static IRestClient Create(Uri baseUri)
        {
            var client = new RestClient(baseUri);
            client.PopulateUserAgent();
            var deserializer = new NewtonSoftJsonDeserializer();
            // One deserializer instance is returned for every content type, so it is shared across
            // all responses of this client.
            client.AddHandler("application/json", () => deserializer);
            client.AddHandler("text/json", () => deserializer);
            client.AddHandler("text/x-json", () => deserializer);
            return client;
        }
    }
}
