/*
 * Fetches the instance description, tenant id and client id from one fixed endpoint with a single
 * GET and returns the deserialized body.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    using Microsoft.Rest;
    using System;
    using System.Net.Http;
    using System.Threading.Tasks;
    using SystemExtensions;

    public class InstanceInformation
    {
        public string InstanceDescription { get; set; }

        public string TenantId { get; set;  }

        public string ClientId { get; set;  }
    }

    public class InstanceInformationApi : IInstanceInformationApi
    {
        private readonly HttpClient _httpClient;
        private readonly Uri _apiBaseUrl;

        public InstanceInformationApi(ApiConfig config, HttpClient httpClient)
        {
            _httpClient = httpClient;
            // Has no trailing slash because nothing is appended to this URL.
            _apiBaseUrl = new Uri(new Uri(config.BaseUrl), $"api/v1/instanceinformation");
        }

        public async Task<InstanceInformation> GetInstanceInformationAsync()
        {
            try
            {
                // Unlike the other APIs in this package, no token provider and no exception
                // translator are given to the helper.
                var response = await _httpClient.ExecuteRequestAsync<InstanceInformation>(_apiBaseUrl, HttpMethod.Get).ConfigureAwait(false);

                return response.Body;
            }
            catch (HttpOperationException ex)
            {
                throw new PresentApiException($"request failed. status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
            }
        }
    }
}
