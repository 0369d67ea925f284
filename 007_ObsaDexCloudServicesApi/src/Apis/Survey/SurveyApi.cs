/*
 * Fetches one user's answers to one survey for a product, authorizing with an OAuth2 token. A 404
 * is treated as "no answers" and returns an empty response set. A 401 becomes
 * UnauthorizedException, and any other HTTP failure becomes SurveyApiException.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.Apis.Survey {
	public class SurveyApi : ISurveyApi {
		public SurveyApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, HttpClient httpClient) {
			_accessTokenProvider = accessTokenProvider;
			_baseApiUrl = new Uri(new Uri(config.BaseUrl), "api/v1/");
			_httpClient = httpClient;
		}

		public async Task<UserSurveyResponses> GetSurveyResponsesAsync(string product, string obsaDexId, string surveyId) {
			if(string.IsNullOrWhiteSpace(product)) {
				throw new ArgumentException("Product cannot be null or empty", nameof(product));
			}

			if(string.IsNullOrWhiteSpace(obsaDexId)) {
				throw new ArgumentException("ObsaDex ID cannot be null or empty", nameof(obsaDexId));
			}

			if(string.IsNullOrWhiteSpace(surveyId)) {
				throw new ArgumentException("Survey cannot be null or empty", nameof(surveyId));
			}

			// Example target: .../api/v1/survey/s1/u1?product=p.
			var requestUri = new Uri(_baseApiUrl, $"survey/{surveyId}/{obsaDexId}").AddQueryString("product", product);

			try {
				using(var response = await _httpClient.ExecuteRequestAsync<UserSurveyResponses>(requestUri, HttpMethod.Get, accessTokenProvider: _accessTokenProvider).ConfigureAwait(false)) {
					return response.Body;
				}
			} catch(Microsoft.Rest.HttpOperationException httpEx) {

				switch(httpEx.Response.StatusCode) {
				case HttpStatusCode.NotFound:
					// An empty list rather than null, so callers can iterate the result without a
					// null check.
					return new UserSurveyResponses() { SurveyId = surveyId, SurveyResponses = new List<UserSurveyResponse>() };
				case HttpStatusCode.Unauthorized:
					throw new Errors.UnauthorizedException(httpEx.Response.Content, httpEx);
				default:
					throw new SurveyApiException(httpEx.Response.Content, httpEx);
				}
			}
		}

		private readonly IOauth2AccessTokenProvider _accessTokenProvider;
		private readonly Uri _baseApiUrl;
		private readonly HttpClient _httpClient;
	}
}
