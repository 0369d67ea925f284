namespace Identity.Product.Services.Impl.ServerAccess.Profile
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using ObsaDex.CloudServices.Api.OAuth;

    public class ProfileApiConfiguration
    {
        public ProfileApiConfiguration(IOauth2AccessTokenProvider accessTokenProvider)
        {
            AccessTokenProvider = accessTokenProvider;
        }

        public IOauth2AccessTokenProvider AccessTokenProvider { get; }
    }

    public class ProfileApi
    {
        private readonly ProfileApiConfiguration _configuration;
        private readonly HttpClient _httpClient;

        public ProfileApi(ProfileApiConfiguration configuration, HttpClient httpClient)
        {
            _configuration = configuration;
            _httpClient = httpClient;
        }

        public string BaseUrl { get; set; }

        public async Task<SurveyControllerResponseModel> SurveyAsync(string surveyId, string obsaDexId, string product)
        {
            var url = $"api/v1/survey/{Uri.EscapeDataString(surveyId)}/{Uri.EscapeDataString(obsaDexId)}?product={Uri.EscapeDataString(product ?? string.Empty)}";
            using (var request = new HttpRequestMessage(HttpMethod.Get, new Uri(new Uri(BaseUrl), url)))
            {
                var body = await SendAsync(request, HttpStatusCode.NotFound).ConfigureAwait(false);
                return body == null ? new SurveyControllerResponseModel { SurveyId = surveyId } : JsonConvert.DeserializeObject<SurveyControllerResponseModel>(body);
            }
        }

        public async Task Survey2Async(TrialSurveyRequestModel body)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(BaseUrl), "api/v1/survey")))
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                await SendAsync(request).ConfigureAwait(false);
            }
        }

        // Returns null when the server answers with the status that means "none" (a survey with no answers yet).
        private async Task<string> SendAsync(HttpRequestMessage request, HttpStatusCode? none = null)
        {
            (await _configuration.AccessTokenProvider.GetAuthorizationHeadersAsync().ConfigureAwait(false)).PopulateRequestHeaders(request);
            using (var response = await _httpClient.SendAsync(request).ConfigureAwait(false))
            {
                if (response.StatusCode == none)
                {
                    return null;
                }

                var content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    throw new HttpRequestException($"Survey request failed: {(int)response.StatusCode} {content}");
                }

                return content;
            }
        }
    }

    public class SurveyControllerResponseModel
    {
        [JsonProperty("surveyId")]
        public string SurveyId { get; set; }

        [JsonProperty("surveyResponses")]
        public List<SurveyResponseModel> SurveyResponses { get; set; } = new List<SurveyResponseModel>();
    }

    public class SurveyResponseModel
    {
        [JsonProperty("questionText")]
        public string QuestionText { get; set; }

        [JsonProperty("answerText")]
        public string AnswerText { get; set; }
    }

    public class TrialSurveyRequestModel
    {
        [JsonProperty("questionText")]
        public string QuestionText { get; set; }

        [JsonProperty("answerText")]
        public string AnswerText { get; set; }

        [JsonProperty("clientId")]
        public string ClientId { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        [JsonProperty("product")]
        public string Product { get; set; }

        [JsonProperty("platform")]
        public string Platform { get; set; }

        [JsonProperty("optUserIntoEmailMarketing")]
        public bool OptUserIntoEmailMarketing { get; set; }
    }
}
