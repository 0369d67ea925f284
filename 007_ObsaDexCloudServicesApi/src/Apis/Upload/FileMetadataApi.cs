/*
 * Reads and writes file metadata over HTTP beneath a versioned path under the given base address.
 * Each method resolves a URI against that path and sends it through a shared request extension
 * with the token provider, so HTTP failures surface as typed exceptions from TranslateException.
 * Writes use PUT and dispose the response without reading it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Exceptions;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class FileMetadataApi : IFileMetadataApi
	{
		private readonly IOauth2AccessTokenProvider _oauth2AccessTokenProvider;
		private readonly Uri _baseUri;
		private HttpClient _httpClient;
		private string _ownerObsaDexId;

		public HttpClient HttpClient
		{
			get => _httpClient;
			// Rejects null here, though the constructor stores whatever client it is given without
			// checking.
			set => _httpClient = value ?? throw new ArgumentNullException(nameof(value));
		}
		public FileMetadataApi(IOauth2AccessTokenProvider oauth2AccessTokenProvider, Uri metadataApiBaseUrl, HttpClient httpClient, string ownerObsaDexId = null)
		{
			_oauth2AccessTokenProvider = oauth2AccessTokenProvider;
			_httpClient = httpClient;
			_baseUri = new Uri(metadataApiBaseUrl, "api/v5/");
			_ownerObsaDexId = ownerObsaDexId;
		}

		public async Task<MetadataResponse> GetAsync(string id)
		{
			var requestUri = new Uri(_baseUri, id);
			using (var response = await HttpClient.ExecuteRequestAsync<MetadataResponse>(requestUri, HttpMethod.Get, null, _oauth2AccessTokenProvider, null, null, TranslateException).ConfigureAwait(false))
			{
				return response.Body;
			}
		}

		public async Task<List<MetadataResponse>> GetAsync(IEnumerable<string> ids)
		{
			var requestUri = new Uri(_baseUri, "batchQuery");
			// Ids travel as one comma-joined string, so a and b become "a,b".
			var body = new { FileUris = string.Join (",", ids) };
			using (var getResponse = await HttpClient.ExecuteRequestAsync<List<MultipleMetadataResponse>>(requestUri, HttpMethod.Post, body, _oauth2AccessTokenProvider, null, null, TranslateException).ConfigureAwait(false))
			{
				// Items whose status is not Ok are dropped, so the result can be shorter than the
				// id list and its positions need not match it.
				return getResponse.Body.Where(r => r.StatusCode == BatchItemResultStatusEnum.Ok)
					.Select(r => r.Result)
					.ToList();

			}
		}

		public async Task SetAsync(string id, MetadataEntry metadata)
		{
			// Wraps the single entry in a list so both overloads share one PUT path and the same
			// token check.
			await SetAsync(id, new List<MetadataEntry>{metadata}).ConfigureAwait(false);
		}

		public async Task SetAsync(string id, IEnumerable<MetadataEntry> metadata)
		{
			// Writes need a token provider, while the read methods pass the held provider along
			// even when it is null.
			if (_oauth2AccessTokenProvider == null)
			{
				throw new InvalidOperationException("Set calls to Metadata API requires an AccessTokenProvider.");
			}

			var requestUri = new Uri(_baseUri, id + "/metadata");
			using (await HttpClient.ExecuteRequestAsync(requestUri, HttpMethod.Put, metadata, _oauth2AccessTokenProvider, null, null, TranslateException).ConfigureAwait(false))
			{
			}
		}

		public async Task UpdateFromXmpAsync(string id, string xmpId)
		{
			var requestUri = new Uri(_baseUri, id + "/xmp");
			var body = new { xmpId = xmpId };
			using (await HttpClient.ExecuteRequestAsync<List<MultipleMetadataResponse>>(requestUri, HttpMethod.Put, body, _oauth2AccessTokenProvider, null, null, TranslateException).ConfigureAwait(false))
			{
			}
		}

		private static Exception TranslateException(Microsoft.Rest.HttpOperationException ex)
		{
			// 401 maps to UnauthorizedException, 422 to RequestFormatException, 404 to
			// IdNotFoundException, 403 to ForbiddenException, and any other status to
			// FileMetadataApiException; each keeps the response content as message and the
			// original as inner exception.
			switch (ex.Response.StatusCode)
			{
				case HttpStatusCode.Unauthorized:
					return new UnauthorizedException(ex.Response.Content, ex);
				case (HttpStatusCode)422:
					return new RequestFormatException(ex.Response.Content, ex);
				case HttpStatusCode.NotFound:
					return new IdNotFoundException(ex.Response.Content, ex);
				case HttpStatusCode.Forbidden:
					return new ForbiddenException(ex.Response.Content, ex);
				default:
					return new FileMetadataApiException(ex.Response.Content, ex);
			}
		}
	}

	/// <summary>
	/// General metadata failure, produced for status codes that have no specific exception type.
	/// </summary>
	public class FileMetadataApiException : Exception
	{
		public FileMetadataApiException() { }

		public FileMetadataApiException(string message) : base(message) { }

		public FileMetadataApiException(string message, Exception inner) : base(message, inner) { }
	}
}
