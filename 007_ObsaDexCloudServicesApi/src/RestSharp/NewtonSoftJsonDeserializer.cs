/*
 * RestSharp JSON deserializer backed by Json.NET. RestClientFactory registers one instance for
 * three JSON content types.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Deserializers;

namespace ObsaDex.CloudServices.Api.RestSharp
{
    public class NewtonSoftJsonDeserializer : IDeserializer
    {
        public T Deserialize<T>(IRestResponse response)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(response.Content());
            }
            catch (JsonSerializationException)
            {
                // A JsonSerializationException yields default(T). For the reference types
                // LibraryApi requests that is null, which VerifyDeserializationSuccess then
                // reports.
                return default(T);
            }
        }

        public string RootElement { get; set; }
        public string Namespace { get; set; }
        public string DateFormat { get; set; }
    }
}
