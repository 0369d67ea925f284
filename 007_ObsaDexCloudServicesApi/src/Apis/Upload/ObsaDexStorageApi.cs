/*
 * Wraps a REST file-storage service: it starts uploads, sends file data in chunks, completes,
 * processes, copies, re-owns, reads and deletes files. Every endpoint is built under a single
 * files base address fixed at construction, and each call gets OAuth headers from the shared token
 * provider. Most methods go through the ExecuteRequestAsync extensions and hand failures to
 * TranslateException. UploadFileChunkMultipleAsync sends its own request instead, so it adds the
 * auth headers itself and builds the HttpOperationException itself before translating it. A new
 * upload is created first; its id is then used by the chunk, complete, process, metadata and
 * delete calls.
 */
using Microsoft.Rest.Serialization;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using ObsaDex.CloudServices.Api.Apis.Errors;
using System.Net;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.Models;
using System.Collections.Generic;
using ObsaDex.CloudServices.Api.MultiplexingHint;
using System.Threading.Tasks;
using System.Linq;
using ObsaDex.CloudServices.Api.Apis.Exceptions;
using ObsaDex.CloudServices.Api.SystemExtensions;
using ObsaDex.CloudServices.Api.SystemWrapper;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class ObsaDexStorageApi : IObsaDexStorageApi
	{
		public HttpClient HttpClient
		{
			get => _httpClient;
			// Null is rejected, so a caller can swap the client used by every later request but
			// can never clear it.
			set => _httpClient = value ?? throw new ArgumentNullException(nameof(value));
		}

		private readonly Uri _storageApiBaseUrl;
		private readonly IOauth2AccessTokenProvider _accessTokenProvider;
		private HttpClient _httpClient;

		public ObsaDexStorageApi(IOauth2AccessTokenProvider oauth2AccessTokenProvider, string storageApiBaseUrl, HttpClient httpClient)
		{
			// The leading slash makes the relative path replace any path already on the base
			// address, so only the scheme and host are kept. The trailing slash lets later calls
			// such as new Uri(_storageApiBaseUrl, fileId) append the id below "files/" instead of
			// replacing "files".
			_storageApiBaseUrl = new Uri(new Uri(storageApiBaseUrl), "/v6/files/");
			_accessTokenProvider = oauth2AccessTokenProvider;
			_httpClient = httpClient;
		}

		public async Task<NewResult> NewUploadAsync(NewUploadDetails newUploadDetails)
		{
			if (newUploadDetails == null)
			{
				throw new ArgumentNullException(nameof(newUploadDetails));
			}

			var uploadUri = _storageApiBaseUrl;
			// Both values must be non-blank to post to "files/{ParentId}/{SupportingFileType}". If
			// either one is blank, the upload is posted to the files root.
			if (!String.IsNullOrWhiteSpace(newUploadDetails.ParentId) && !String.IsNullOrWhiteSpace(newUploadDetails.SupportingFileType))
			{
				uploadUri = new Uri(_storageApiBaseUrl, $"{newUploadDetails.ParentId}/{newUploadDetails.SupportingFileType}");
			}

			var body = new
			{
				fileName = newUploadDetails.FileName,
				sharedStorageId = newUploadDetails.SharedStorageId
			};
			// The header sequence is lazy, so ToList evaluates it once before the request; the
			// list holds zero or one header.
			var header = GetMultiplexingHintHeader(newUploadDetails.MultiplexingHint).ToList();

			// The response wrapper is disposed once Body has been read, so only the deserialized
			// NewResult leaves this method.
			using (var response = await HttpClient.ExecuteRequestAsync<NewResult>(uploadUri, HttpMethod.Post, body, _accessTokenProvider, additionalHeaders: header, exceptionTranslator: TranslateException).ConfigureAwait(false))
			{
				return response.Body;
			}
		}

		public async Task<NewResult> NewUploadFromUrlAsync(NewUploadFromUrlDetails newUploadDetails)
		{
			var url = _storageApiBaseUrl;
			var body = new
			{
				fileUrl = newUploadDetails.FileUrl,
				contentType = newUploadDetails.ContentType,
				fileName = newUploadDetails.FileName
			};
			var header = GetMultiplexingHintHeader(newUploadDetails.MultiplexingHint).ToList();
			using (var response = await HttpClient.ExecuteRequestAsync<NewResult>(url, HttpMethod.Post, body, _accessTokenProvider, additionalHeaders: header, exceptionTranslator: TranslateException).ConfigureAwait(false))
			{
				return response.Body;
			}
		}

		public async Task<FileMetadata> ChangeFileOwnerAsync(string fileId, string newObsaDexId)
		{
			if (String.IsNullOrWhiteSpace(fileId))
			{
				throw new ArgumentException("FileId cannot be null or whitespace.", nameof(fileId));
			}
			if (String.IsNullOrWhiteSpace(newObsaDexId))
			{
				throw new ArgumentException("NewObsaDexId cannot be null or whitespace.", nameof(newObsaDexId));
			}

			// Relative to the trailing-slash base, this resolves to "files/{fileId}". The body
			// repeats the file id next to the new owner id.
			var url = new Uri(_storageApiBaseUrl, fileId);
			var body = new
			{
				fileId,
				newObsaDexId
			};

			using (var response = await HttpClient.ExecuteRequestAsync<FileMetadata>(url, HttpMethod.Put, body, _accessTokenProvider, exceptionTranslator: TranslateException).ConfigureAwait(false))
			{
				return response.Body;
			}
		}

		public async Task ProcessFileAsync(string id, string type, IDictionary<string, string> values)
		{
			if (String.IsNullOrWhiteSpace(id))
			{
				throw new ArgumentException("FileId cannot be null or whitespace.", nameof(id));
			}

			var processEndpoint = new Uri(_storageApiBaseUrl, $"{id}/process");

			var body = new
			{
				type,
				values
			};

			// Nothing is read from the response; the using block only disposes it. Failures
			// surface as exceptions from TranslateException.
			using (await HttpClient.ExecuteRequestAsync(processEndpoint, HttpMethod.Post, body, _accessTokenProvider, exceptionTranslator: TranslateException).ConfigureAwait(false))
			{
			}
		}

		public async Task UploadFileChunkAsync(string id, long chunkIndex, IReadOnlyStreamWrap stream, int sizeInBytes)
		{
			if (String.IsNullOrWhiteSpace(id))
			{
				throw new ArgumentException("FileId cannot be null or whitespace.", nameof(id));
			}

			// Each call sends exactly one chunk, so its position goes in the chunkIndex query
			// parameter; UploadFileChunkMultipleAsync has no such parameter.
			var uploadEndpoint = new Uri(_storageApiBaseUrl, id).AddQueryString("chunkIndex", chunkIndex.ToString());

			//Read sizeInBytes from stream into a byte array to avoid locking the stream until the POST operation is complete
			var chunkData = ReadChunk(stream, sizeInBytes);
			// The tuple uses the same part name and file name strings as
			// UploadFileChunkMultipleAsync. For example, chunk 3 is sent as part "chunkData.3".
			var content = new List<(string, string, object)> { ($"chunkData.{chunkIndex}", "chunkData", chunkData) };

			using (await HttpClient.ExecuteFileUploadRequestAsync(uploadEndpoint, HttpMethod.Put, content, _accessTokenProvider, exceptionTranslator: TranslateException).ConfigureAwait(false))
			{
			}
		}

		private static byte[] ReadChunk(IReadOnlyStreamWrap stream, int sizeInBytes)
		{
			// A stream may return fewer bytes than asked for, so reading goes on until the chunk is full or the stream ends.
			var chunkData = new byte[sizeInBytes];
			var totalRead = 0;
			// The array always has length sizeInBytes. If the stream ends early, the unfilled tail
			// stays zero; for example, with 4096 requested and 1000 bytes left, bytes 1000 to 4095
			// are zeros. A size of 0 returns an empty array without reading.
			while (totalRead < sizeInBytes)
			{
				var bytesRead = stream.Read(chunkData, totalRead, sizeInBytes - totalRead);
				if (bytesRead <= 0)
				{
					break;
				}
				totalRead += bytesRead;
			}
			return chunkData;
		}

		public async Task UploadFileChunkMultipleAsync(string id, IDictionary<ChunkMetadata, IReadOnlyStreamWrap> chunks)
		{
			if (string.IsNullOrWhiteSpace(id))
			{
				throw new ArgumentException("FileId cannot be null or whitespace.", nameof(id));
			}

			var uploadEndpoint = new Uri(_storageApiBaseUrl, id);

			try
			{
				using (var multipartContent = new MultipartFormDataContent())
				{
					// Every dictionary entry becomes one part, named from its ChunkMetadata index
					// and sized by its SizeInBytes. An empty dictionary still sends a PUT with no
					// parts.
					foreach (var chunk in chunks)
					{
						var partName = $"chunkData.{chunk.Key.Index}";
						var chunkSize = chunk.Key.SizeInBytes;
						//Read sizeInBytes from stream into a byte array to avoid locking the stream until the POST operation is complete
						var chunkData = ReadChunk(chunk.Value, chunkSize);
						multipartContent.Add(new ByteArrayContent(chunkData), partName, "chunkData");
					}
					using (var request = new HttpRequestMessage(HttpMethod.Put, uploadEndpoint))
					{
						request.Content = multipartContent;
						// Headers are fetched for every call, so the token provider decides
						// whether a token is reused or refreshed.
						var headers = await _accessTokenProvider.GetAuthorizationHeadersAsync().ConfigureAwait(false);
						headers.PopulateRequestHeaders(request);

						using (var response = await _httpClient.SendAsync(request).ConfigureAwait(false))
						{
							var body = response.Content != null ? await response.Content
									.ReadAsStringAsync().ConfigureAwait(false) : string.Empty;
							if (!response.IsSuccessStatusCode)
							{
								// The exception is built by hand so that this path reaches the
								// same TranslateException mapping as the extension-based calls.
								// The request wrapper gets a placeholder string instead of the
								// binary payload.
								throw new Microsoft.Rest.HttpOperationException(string.Format("Operation returned an invalid status code '{0}'", response.StatusCode))
								{
									Request = new Microsoft.Rest.HttpRequestMessageWrapper(request, "chunk data multipart content (excluded)"),
									Response = new Microsoft.Rest.HttpResponseMessageWrapper(response, body)
								};
							}
						}
					}
				}
			}
			catch (Microsoft.Rest.HttpOperationException ex)
			{
				// Only HttpOperationException is translated here; other failures, such as stream
				// read errors, pass through unchanged.
				throw TranslateException(ex);
			}
		}

		public async Task<FileMetadata> GetFileMetadataAsync(string fileId)
		{
			return await GetFileMetadataInternalAsync(fileId, null).ConfigureAwait(false);
		}

		public async Task<FileMetadata> GetFileMetadataAsync(string fileId, DateTime expiryTime)
		{
			return await GetFileMetadataInternalAsync(fileId, expiryTime).ConfigureAwait(false);
		}



		private async Task<FileMetadata> GetFileMetadataInternalAsync(string fileId, DateTime? expiryTime)
		{
			if (String.IsNullOrWhiteSpace(fileId))
			{
				throw new ArgumentException("FileId cannot be null or whitespace.", nameof(fileId));
			}

			var url = new Uri(_storageApiBaseUrl, fileId);

			if (expiryTime.HasValue)
			{
				// Local times are converted to UTC. Utc and Unspecified values are sent as they
				// are, yet still get the 'Z' suffix. For example, a Local 10:00 at UTC+2 is sent
				// as 08:00:00Z.
				var expiry = expiryTime.Value.Kind == DateTimeKind.Local ? expiryTime.Value.ToUniversalTime() : expiryTime.Value;
				// Quoting the separators makes them literal characters, so the current culture
				// cannot replace them.
				url = url.AddQueryString("expiryTime", expiry.ToString(@"yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'"));
			}

			using (var response = await HttpClient.ExecuteRequestAsync<FileMetadata>(url, HttpMethod.Get, null, _accessTokenProvider, exceptionTranslator: TranslateException).ConfigureAwait(false))
			{
				return response.Body;
			}
		}

		public async Task CompleteAsync(string id, List<ChunkMetadata> expectedChunks, ConflictHandlingMode conflictHandlingMode)
		{
			if (String.IsNullOrWhiteSpace(id))
			{
				throw new ArgumentException("FileId cannot be null or whitespace.", nameof(id));
			}

			// When the server answers 409 Conflict, TranslateException turns it into a
			// MissingChunksException that lists the missing chunks, so the caller can resend those
			// chunks and call this method again.
			var uploadEndpoint = new Uri(_storageApiBaseUrl, $"{id}/complete");

			var body = new
			{
				expectedChunks,
				conflictHandlingMode
			};

			using (await HttpClient.ExecuteRequestAsync(uploadEndpoint, HttpMethod.Post, body, _accessTokenProvider, exceptionTranslator: TranslateException).ConfigureAwait(false))
			{
			}
		}

		public async Task<NewResult> CopyFileAsync(CopyFileDetails copyFileDetails)
		{
			if (String.IsNullOrWhiteSpace(copyFileDetails.ExistingFileId))
			{
				throw new ArgumentException("ExistingFileId cannot be null or whitespace.");
			}

			var url = _storageApiBaseUrl;
			// A copy is posted to the files root, the same endpoint that creates new uploads; only
			// the body differs.
			var body = new { fileId = copyFileDetails.ExistingFileId };
			var header = GetMultiplexingHintHeader(copyFileDetails.MultiplexingHint).ToList();

			using (var response = await HttpClient.ExecuteRequestAsync<NewResult>(url, HttpMethod.Post, body, _accessTokenProvider, additionalHeaders: header, exceptionTranslator: TranslateException).ConfigureAwait(false))
			{
				return response.Body;
			}
		}

		public async Task DeleteFileAsync(string fileId)
		{
			if (String.IsNullOrWhiteSpace(fileId))
			{
				throw new ArgumentException("FileId cannot be null or whitespace.", nameof(fileId));
			}

			var url = new Uri(_storageApiBaseUrl, fileId);
			using (await HttpClient.ExecuteRequestAsync(url, HttpMethod.Delete, null, _accessTokenProvider,  exceptionTranslator: TranslateException).ConfigureAwait(false))
			{
			}
		}

		/**
		 * private methods
		 */

		private IEnumerable<(string, string)> GetMultiplexingHintHeader(IMultiplexingHint multiplexingHint)
		{
			// An iterator: it yields one name/value header when a hint is given and nothing when
			// the hint is null.
			if (multiplexingHint != null)
			{
				yield return (multiplexingHint.GetName(), multiplexingHint.GetValue());
			}
		}

		private static Exception TranslateException(Microsoft.Rest.HttpOperationException ex)
		{
			// Unauthorized, 422, NotFound and Forbidden each map to their own exception type, and
			// any other status becomes StorageApiException. Each of these carries the raw response
			// content as its message.
			switch (ex.Response.StatusCode)
			{
				case HttpStatusCode.Conflict:
					var json = ex.Response.Content;
					var errorMessage = SafeJsonConvert.DeserializeObject<MissingChunksResponse>(json);
					// Unlike the other cases, this one throws directly instead of returning, after
					// the JSON body has been deserialized into the list of missing chunks.
					throw new MissingChunksException(ex.Message, ex, errorMessage.MissingChunks);
				case HttpStatusCode.Unauthorized:
					return new UnauthorizedException(ex.Response.Content, ex);
				case (HttpStatusCode)422:
					return new RequestFormatException(ex.Response.Content, ex);
				case HttpStatusCode.NotFound:
					return new InvalidCloudFileException(ex.Response.Content, ex);
				case HttpStatusCode.Forbidden:
					return new ForbiddenException(ex.Response.Content, ex);
				default:
					return new StorageApiException(ex.Response.Content, ex);
			}
		}
	}
}
