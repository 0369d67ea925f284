/*
 * Wraps the assessment service's REST endpoints under a versioned base address, with one async
 * method per operation. Each method resolves a relative path against the base URI and sends it
 * through the shared HttpClient, passing the token provider along. Each method disposes the
 * response once the body is read. An HttpOperationException is translated by status code: 401
 * becomes UnauthorizedException, 404 becomes AssessmentNotFoundException or an empty or false
 * result depending on the method, and any other status becomes AssessmentApiException. Create and
 * copy requests also carry one extra header from AssessmentMultiplexingHint when a hint is set.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.Apis.Assessment;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.MultiplexingHint;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
	public class AssessmentApi : IAssessmentApi
	{
		private readonly IOauth2AccessTokenProvider _accessTokenProvider;
		private readonly Uri _assessmentApiBaseUrl;
		private HttpClient _httpClient;
		public HttpClient HttpClient
		{
			get => _httpClient;
			// Assigning null throws immediately, so requests are never sent through a null client.
			set => _httpClient = value ?? throw new ArgumentNullException(nameof(value));
		}
		/// <summary>
		/// Optional. When it is null, create and copy requests send no extra header.
		/// </summary>
		public IMultiplexingHint AssessmentMultiplexingHint { get; set; }

		/// <summary>
		/// The trailing slash matters: relative paths such as "assessment/42" then append under v2
		/// instead of replacing its last segment.
		/// </summary>
		private readonly string _apiVersionPath = "/api/v2/";

		public AssessmentApi(IOauth2AccessTokenProvider accessTokenProvider, string baseUrl, HttpClient httpClient)
		{
			_accessTokenProvider = accessTokenProvider;
			_assessmentApiBaseUrl = new Uri(baseUrl + _apiVersionPath);
			_httpClient = httpClient;
		}


		public async Task<AssessmentModel> GetAssessmentAsync(string assessmentId)
		{
			// The id is interpolated as given, with no check for null or blank values.
			var uri = new Uri(_assessmentApiBaseUrl, $"assessment/{assessmentId}");
			try
			{
				using (var result = await HttpClient.ExecuteRequestAsync<AssessmentModel>(uri, HttpMethod.Get, null, _accessTokenProvider).ConfigureAwait(false))
				{
					return result.Body;
				}
			}
			catch (HttpOperationException e)
			{
				// A 404 here means the id is unknown, and it is surfaced as a distinct exception
				// type.
				switch (e.Response.StatusCode)
				{
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task<AssessmentResponses> GetAssessmentResponsesAsync(string assessmentId)
		{
			var uri = new Uri(_assessmentApiBaseUrl, $"assessment/{assessmentId}/responses");
			try
			{
				using (var result = await HttpClient.ExecuteRequestAsync<List<AssessmentGradeResponseModel>>(uri, HttpMethod.Get, null, _accessTokenProvider).ConfigureAwait(false))
				{
					// The service returns one group per identifier. The wrapper adds lookups by
					// email and by id.
					return new AssessmentResponses(result.Body);
				}
			}
			catch (HttpOperationException e)
			{
				switch (e.Response.StatusCode)
				{

					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						// A missing assessment is treated as having no responses, so callers get
						// an empty collection instead of an exception.
						return new AssessmentResponses(new List<AssessmentGradeResponseModel>());
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task<AnalyticsReportResponse> GetAnalyticsReportAsync(string id, bool includeObsaDexUsersOnly = true)
		{
			// bool.ToString yields "True" or "False", so the default sends
			// includeObsaDexUsersOnly=True.
			var uri = new Uri(_assessmentApiBaseUrl, $"assessment/{id}/reports/analytics").AddQueryString("includeObsaDexUsersOnly", includeObsaDexUsersOnly.ToString());
			try
			{
				using (var result = await HttpClient.ExecuteRequestAsync<AnalyticsReportResponse>(uri, HttpMethod.Get, null, _accessTokenProvider).ConfigureAwait(false))
				{
					return result.Body;
				}
			}
			catch (HttpOperationException e)
			{
				switch (e.Response.StatusCode)
				{
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task<string> GetAssessmentDetailsCsvAsync(string id)
		{
			var uri = new Uri(_assessmentApiBaseUrl, $"assessment/{id}/reports/detailscsv");
			try
			{
				// The body is requested as a string, so the CSV text is returned as is.
				using (var result = await HttpClient.ExecuteRequestAsync<string>(uri, HttpMethod.Get, null, _accessTokenProvider).ConfigureAwait(false))
				{
					return result.Body;
				}
			}
			catch (HttpOperationException e)
			{
				switch (e.Response.StatusCode)
				{
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task<string> GetAssessmentAnalyticsCsvAsync(string id)
		{
			var uri = new Uri(_assessmentApiBaseUrl, $"assessment/{id}/reports/analyticscsv");
			try
			{
				using (var result = await HttpClient.ExecuteRequestAsync<string>(uri, HttpMethod.Get, null, _accessTokenProvider).ConfigureAwait(false))
				{
					return result.Body;
				}
			}
			catch (HttpOperationException e)
			{
				switch (e.Response.StatusCode)
				{
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task<CreateAssessmentResponseModel> CreateAssessmentAsync(CreateAssessmentRequestModel createAssessmentRequestModel)
		{
			var uri = new Uri(_assessmentApiBaseUrl, $"assessment");
			// The header is built per call from the hint's current name and value. A null hint
			// passes null, meaning no extra headers.
			var headers = AssessmentMultiplexingHint == null
			? null
			: new List<(string key, string value)>()
			{
				(AssessmentMultiplexingHint.GetName(), AssessmentMultiplexingHint.GetValue()),
			};
			try
			{
				using (var result = await HttpClient.ExecuteRequestAsync<CreateAssessmentResponseModel>(uri, HttpMethod.Post, createAssessmentRequestModel, _accessTokenProvider, headers).ConfigureAwait(false))
				{
					return result.Body;
				}
			}
			catch (HttpOperationException e)
			{
				switch (e.Response.StatusCode)
				{
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task<bool> DeleteAssessmentAsync(string assessmentId, bool keepAnalytics)
		{
			// Sends keepAnalytics=True or keepAnalytics=False. The caller chooses whether
			// analytics outlive the assessment.
			var uri = new Uri(_assessmentApiBaseUrl, $"assessment/{assessmentId}").AddQueryString("keepAnalytics", keepAnalytics.ToString());
			try
			{
				// Any success maps to true. The response is disposed without reading its body.
				using (var result = await HttpClient.ExecuteRequestAsync(uri, HttpMethod.Delete, null, _accessTokenProvider).ConfigureAwait(false))
				{
					return true;
				}
			}
			catch (HttpOperationException e)
			{
				switch (e.Response.StatusCode)
				{
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						// A 404 returns false instead of throwing. This lets callers treat an
						// already-missing assessment as a non-error.
						return false;
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task TransferAssessmentOwnershipAsync(string assessmentId, string newOwnerObsaDexId)
		{
			var uri = new Uri(_assessmentApiBaseUrl, $"assessment/{assessmentId}");
			try
			{
				// PUT to the same URI used for fetch and delete. The body is the new owner's id
				// string itself, not a wrapper object.
				using (await HttpClient.ExecuteRequestAsync(uri, HttpMethod.Put, newOwnerObsaDexId, _accessTokenProvider).ConfigureAwait(false))
				{
					return;
				}
			}
			catch (HttpOperationException e)
			{
				switch (e.Response.StatusCode)
				{
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task<bool> ClearAssessmentDataAsync(string assessmentId)
		{
			// This is the same path that GetAssessmentResponsesAsync reads. Unlike that fetch, a
			// 404 here throws instead of yielding an empty result.
			var uri = new Uri(_assessmentApiBaseUrl, $"assessment/{assessmentId}/responses");
			try
			{
				using (var result = await HttpClient.ExecuteRequestAsync(uri, HttpMethod.Delete, null, _accessTokenProvider).ConfigureAwait(false))
				{
					return true;
				}
			}
			catch (HttpOperationException e)
			{
				switch (e.Response.StatusCode)
				{
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task SetRequireUserIdAsync(string assessmentId, bool requireUserId)
		{
			// The check runs before the URI is built, so a blank id fails with ArgumentException
			// and no request is sent.
			if (string.IsNullOrWhiteSpace(assessmentId))
			{
				throw new ArgumentException("Assessment id cannot be null or whitespace.");
			}

			var uri = new Uri(_assessmentApiBaseUrl, $"assessment/{assessmentId}/requireUserId");
			try
			{
				// The PATCH method is created from its name.
				var patchMethodType = new HttpMethod("PATCH");
				// The flag is wrapped in a BooleanModel<bool> body. The empty using block exists
				// only to dispose the response.
				using (await HttpClient.ExecuteRequestAsync(
					uri, patchMethodType, new BooleanModel<bool>(requireUserId), _accessTokenProvider)
					.ConfigureAwait(false))
				{
				}
			}
			catch (HttpOperationException e)
			{
				switch (e.Response.StatusCode)
				{
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}

		public async Task<CopyAssessmentResponseModel> CopyAssessmentAsync(string assessmentId, CopyAssessmentRequestModel copyAssessmentRequestModel)
		{
			var uri = new Uri(_assessmentApiBaseUrl, $"assessment/{assessmentId}/copy");
			// The same optional header is used by CreateAssessmentAsync.
			var headers = AssessmentMultiplexingHint == null
			? null
			: new List<(string key, string value)>()
			{
				(AssessmentMultiplexingHint.GetName(), AssessmentMultiplexingHint.GetValue()),
			};
			try
			{
				using (var result = await HttpClient.ExecuteRequestAsync<CopyAssessmentResponseModel>(
					uri,
					HttpMethod.Post,
					copyAssessmentRequestModel,
					_accessTokenProvider,
					headers)
					.ConfigureAwait(false))
				{
					return result.Body;
				}
			}
			catch (HttpOperationException e)
			{
				switch (e.Response.StatusCode)
				{
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(e.Response.Content, e);
					case HttpStatusCode.NotFound:
						throw new AssessmentNotFoundException(e.Response.Content, e);
					default:
						throw new AssessmentApiException(e.Response.Content, e);
				}
			}
		}
	}
}
