/*
 * Asks a thumbnail service to generate thumbnails for a file, then returns a Thumbnail for each
 * request whose URL lies next to the original file's content. The original file's content URL
 * comes from FileMetadataApi, which is built on the same HttpClient and token provider as this
 * class. Generation is only requested here; Thumbnail.IsReadyAsync is how a caller checks whether
 * the image exists yet.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.SystemExtensions;
using ObsaDex.CloudServices.Api.Apis.Exceptions;
using ObsaDex.CloudServices.Api.Models;
using System.Collections.Generic;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class ThumbnailApi : IThumbnailApi
	{
		private readonly Uri _thumbnailApiUrl;
		private readonly IOauth2AccessTokenProvider _oauth2AccessTokenProvider;
		private readonly Uri _metadataApiBaseUrl;
		private FileMetadataApi _fileMetadataApi;
		private HttpClient _httpClient;

		public HttpClient HttpClient
		{
			get => _httpClient;
			set
			{
				_httpClient = value ?? throw new ArgumentNullException(nameof(value));
				// The metadata API is rebuilt so that metadata lookups keep using the same client
				// as thumbnail requests.
				_fileMetadataApi = new FileMetadataApi(_oauth2AccessTokenProvider, _metadataApiBaseUrl, _httpClient, null);
			}
		}

		public ThumbnailApi(Uri thumbnailApiBaseUrl, Uri metadataApiBaseUrl, IOauth2AccessTokenProvider oauth2AccessTokenProvider,
			HttpClient httpClient)
		{
			// Without a leading slash, "api/v2/" is resolved against the base. If the base has no
			// trailing slash, its last path segment is replaced instead of extended.
			_thumbnailApiUrl = new Uri(thumbnailApiBaseUrl, "api/v2/");
			_metadataApiBaseUrl = metadataApiBaseUrl;
			_oauth2AccessTokenProvider = oauth2AccessTokenProvider;
			_httpClient = httpClient;
			_fileMetadataApi = new FileMetadataApi(_oauth2AccessTokenProvider, metadataApiBaseUrl, _httpClient, null);
		}

		public async Task<IThumbnail> CreateThumbnailAsync(string fileId, ThumbnailRequestInfo thumbnailRequestInfo)
		{
			var thumbnails = await CreateThumbnailsAsync(fileId, new List<ThumbnailRequestInfo> { thumbnailRequestInfo }).ConfigureAwait(false);
			// One request produces exactly one Thumbnail, so Single fits; it throws if the count
			// differs.
			return thumbnails.Single(); // There is only one request being sent in, which we are waiting for.
		}

		public async Task<IEnumerable<IThumbnail>> CreateThumbnailsAsync(string fileId, IEnumerable<ThumbnailRequestInfo> thumbnailRequests)
		{
			// The input is enumerated at most once. ToList then gives ThumbnailRequest its own
			// List.
			var requests = thumbnailRequests as IList<ThumbnailRequestInfo> ?? thumbnailRequests.ToList();
			return await CreateThumbnailsAsync(new ThumbnailRequest(fileId, requests.ToList())).ConfigureAwait(false);
		}

		public async Task<IEnumerable<IThumbnail>> CreateThumbnailsAsync(ThumbnailRequest thumbnailRequest)
		{
			try
			{
				using (await _httpClient.ExecuteRequestAsync(_thumbnailApiUrl, HttpMethod.Post, thumbnailRequest, _oauth2AccessTokenProvider).ConfigureAwait(false))
				{
					// The thumbnails are built in parallel. Each one makes its own metadata GET
					// for the same file, so n thumbnails cost n lookups. This code runs inside the
					// try, so an HttpOperationException raised here is mapped the same way as one
					// from the POST.
					return await Task.WhenAll(thumbnailRequest.Thumbnails.Select(t => GetThumbnailAsync(thumbnailRequest.FileId, t.Folder, t.FileName))).ConfigureAwait(false);
				}
			}
			catch (Microsoft.Rest.HttpOperationException ex)
			{
				switch (ex.Response.StatusCode)
				{
					case HttpStatusCode.Unauthorized:
						throw new UnauthorizedException(ex.Response.Content, ex);
					case (HttpStatusCode)422:
						throw new RequestFormatException(ex.Response.Content, ex);
					case HttpStatusCode.NotFound:
						throw new IdNotFoundException(ex.Response.Content, ex);
					case HttpStatusCode.Forbidden:
						throw new ForbiddenException(ex.Response.Content, ex);
					default:
						throw new ThumbnailApiException("Failure occured while creating thumbnail for file id : " + thumbnailRequest.FileId);
				}
			}
		}

		public async Task<IThumbnail> GetThumbnailAsync(string fileId, string folder, string fileName)
		{
			var url = await GetThumbnailUrlAsync(fileId, folder, fileName).ConfigureAwait(false);
			return new Thumbnail(url.AbsoluteUri) { FileId = fileId, Folder = folder, FileName = fileName };
		}

		private async Task<Uri> GetThumbnailUrlAsync(string fileId, string folder, string fileName)
		{
			var rootUrl = await GetRootBlobContainerUrlAsync(fileId).ConfigureAwait(false);
			// When folder is blank, the image is placed directly under the file's root folder.
			if (!string.IsNullOrWhiteSpace(folder))
			{
				return new Uri(new Uri(rootUrl), $"{folder}/{fileName}");
			}
			return new Uri(new Uri(rootUrl), fileName);
		}

		private async Task<string> GetRootBlobContainerUrlAsync(string fileId)
		{
			var originalFile = await _fileMetadataApi.GetAsync(fileId).ConfigureAwait(false);
			var rootUrl = originalFile.ContentUrl;
			// Cuts the last path segment from the content URL but keeps its trailing slash. For
			// example, path "/c/abc/orig.jpg" becomes "/c/abc/", and folder "t" with name "s.jpg"
			// then resolves to "/c/abc/t/s.jpg".
			return rootUrl.AbsoluteUri.Remove(rootUrl.AbsoluteUri.Length - rootUrl.Segments.Last().Length);
		}
	}
}
