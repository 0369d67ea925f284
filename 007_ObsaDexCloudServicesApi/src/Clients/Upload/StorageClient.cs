/*
 * Uploads streams or files to the storage API in fixed-size chunks and wraps the API's other file
 * operations. An upload starts with NewUploadAsync, which yields a file id. UploadFileChunksAsync
 * then computes the expected chunks, and UploadChunksAsync reads and sends them in batches under a
 * concurrency limit. Finally CompleteAsync finalises the file and fetches its metadata. ChunkSize,
 * ChunksPerRequest, MaxConcurrentRequestsPerUpload, MultiplexingHint and SharedStorageId are
 * instance settings read when each upload runs. Progress and completion are reported through the
 * UploadProgressChanged and UploadCompleted events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Upload;
using ObsaDex.CloudServices.Api.Clients.Upload;
using ObsaDex.CloudServices.Api.Models;
using ObsaDex.CloudServices.Api.MultiplexingHint;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.SystemWrapper;

namespace ObsaDex.CloudServices.Api.Clients.Upload {
	public class StorageClient : IStorageClient {

		/// <summary>
		/// This is both the default and the ceiling for ChunkSize: 4 × 1024 × 1024 = 4,194,304
		/// bytes.
		/// </summary>
		public static readonly int MaxChunkSize = 4 * 1024 * 1024;
		/// <summary>
		/// Default for MaxConcurrentRequestsPerUpload, which becomes the semaphore count in
		/// UploadChunksAsync.
		/// </summary>
		public static readonly int DefaultNumUploadThreads = 4;
		public static readonly int DefaultMaxUploadRetries = 3;
		public static readonly int MaxNumChunksPerRequest = 16;
		/// <summary>
		/// 4 × 16 = 64.
		/// </summary>
		public static readonly int DefaultMaxQueuedChunks = 4 * MaxNumChunksPerRequest;

		private int _chunkSize;
		private readonly string _storageApiBaseUrl;
		private readonly IOauth2AccessTokenProvider _accessTokenProvider;

		public int ChunkSize {
			get { return _chunkSize; }
			// Only values above MaxChunkSize are rejected. The same value sets the expected chunk
			// boundaries and the seek offset of each chunk, so the two agree within an upload.
			set {
				if (value > MaxChunkSize) {
					throw new ArgumentOutOfRangeException("value", $"The max chunk size allowed is {MaxChunkSize}");
				}
				_chunkSize = value;
			}
		}

		public int MaxQueuedChunks { get; set; }

		public int MaxConcurrentRequestsPerUpload { get; set; }


		public IMultiplexingHint MultiplexingHint { get; set; } = null;

		public string SharedStorageId { get; set; } = null;

		private uint _chunksPerRequest = 1;

		public IObsaDexStorageApi StorageApi { get; set; }

		public uint ChunksPerRequest {
			get { return _chunksPerRequest; }
			// Values from 1 to MaxNumChunksPerRequest (16) are accepted. A value of 1 sends each
			// chunk alone; larger values group that many chunks per request in ChunkBatcher.
			set {
				if (value == 0) {
					throw new ArgumentException("Chunks per request cannot be 0.", nameof(value));
				}

				if (value > MaxNumChunksPerRequest) {
					throw new ArgumentException($"Chunks per request cannot exceed {MaxNumChunksPerRequest}", nameof(value));
				}

				_chunksPerRequest = value;
			}
		}

		public StorageClient(HttpClient httpClient, IOauth2AccessTokenProvider accessTokenProvider, string storageApiBaseUrl = null) {
			ChunkSize = MaxChunkSize;
			MaxQueuedChunks = DefaultMaxQueuedChunks;
			MaxConcurrentRequestsPerUpload = DefaultNumUploadThreads;
			// The defaults above are assigned first; a null token provider then throws
			// InvalidOperationException.
			if (accessTokenProvider == null) {
				throw new InvalidOperationException("AccessTokenProvider cannot be null");
			}
			// A null base URL falls back to ApiUrls.StorageBaseUrl.
			_storageApiBaseUrl = storageApiBaseUrl ?? ApiUrls.StorageBaseUrl;
			_accessTokenProvider = accessTokenProvider;
			// Every operation goes through the settable StorageApi property, so replacing it after
			// construction redirects all calls.
			StorageApi = new ObsaDexStorageApi(_accessTokenProvider, _storageApiBaseUrl, httpClient);
		}

		public event EventHandler<UploadProgressEventArgs> UploadProgressChanged;

		/// <summary>
		/// Handlers run synchronously inside the upload flow. Because the awaits use
		/// ConfigureAwait(false), this can be a thread-pool thread rather than the caller's
		/// context.
		/// </summary>
		protected virtual void OnUploadProgressChanged(UploadProgressEventArgs e) {
			UploadProgressChanged?.Invoke(this, e);
		}

		public event EventHandler<UploadCompletedEventArgs> UploadCompleted;

		/// <summary>
		/// Changes the owner of a file stored in the cloud to a new ObsaDex Id.
		/// </summary>
		/// <param name="fileId">The file id used to look up the existing file.</param>
		/// <param name="newObsaDexId">The new ObsaDex Id number for the owner of the file.</param>
		/// <returns>File metadata for the modified file.</returns>
		public async Task<FileMetadata> ChangeFileOwnerAsync(string fileId, string newObsaDexId) {
			// Both ids must be non-blank; they are checked before any request is made.
			if (string.IsNullOrWhiteSpace(fileId)) {
				throw new ArgumentException("FileId cannot be null or whitespace.", nameof(fileId));
			}
			if (string.IsNullOrWhiteSpace(newObsaDexId)) {
				throw new ArgumentException("NewObsaDexId cannot be null or whitespace.", nameof(newObsaDexId));
			}

			return await StorageApi.ChangeFileOwnerAsync(fileId, newObsaDexId).ConfigureAwait(false);
		}

		protected virtual void OnUploadComplete(UploadCompletedEventArgs e) {
			UploadCompleted?.Invoke(this, e);
		}

		/// <summary>
		/// Uploads a file to the cloud.
		/// </summary>
		/// <param name="filePath">The path to the file.</param>
		public async Task<FileMetadata> UploadAndCompleteAsync(string filePath, IFile file) {
			return await UploadAndCompleteAsync(filePath, CancellationToken.None, file).ConfigureAwait(false);
		}

		public async Task<FileMetadata> UploadAndCompleteSupportingFileAsync(string filePath, string parentFileId, string supportingFileType, IFile file) {
			return await UploadAndCompleteSupportingFileAsync(filePath, parentFileId, supportingFileType, CancellationToken.None, file).ConfigureAwait(false);
		}

		/// <summary>
		/// Uploads a file to the cloud.
		/// </summary>
		/// <param name="filePath">The path to the file.</param>
		/// <param name="token">A token that can be used to cancel the upload</param>
		public async Task<FileMetadata> UploadAndCompleteAsync(string filePath, CancellationToken token, IFile file) {
			// The existence check turns a missing path into a FileNotFoundException that names it.
			// The opened stream is disposed once the whole upload, completion included, returns or
			// throws. The server-side name is only the file name, without its directory.
			if (!await file.ExistsAsync(filePath).ConfigureAwait(false)) {
				throw new FileNotFoundException($"Could not find file {filePath} to upload");
			}
#pragma warning disable 728
			using (Stream fileStream = await file.OpenReadAsync(filePath).ConfigureAwait(false)) {
				return await UploadAndCompleteAsync(fileStream, Path.GetFileName(filePath), token).ConfigureAwait(false);
			}
#pragma warning restore 728
		}

		public async Task<FileMetadata> UploadAndCompleteSupportingFileAsync(string filePath, string parentFileId, string supportingFileType, CancellationToken token, IFile file) {
			return await UploadSupportingFilePrivateAsync(filePath, parentFileId, supportingFileType, token, file).ConfigureAwait(false);
		}

		/// <summary>
		/// Uploads data from the passed-in stream, which is assumed to be backed by some sort of file.
		/// </summary>
		/// <param name="stream">The input stream.</param>
		/// <param name="fileName">The filename for the file that is on the other end of the pipe (GIF, MP4, ZIP, etc).</param>
		/// <returns>The metadata of the uploaded file.</returns>
		public async Task<FileMetadata> UploadAndCompleteAsync(Stream stream, string fileName) {
			return await UploadAndCompleteAsync(stream, fileName, CancellationToken.None).ConfigureAwait(false);
		}

		public async Task<FileMetadata> UploadAndCompleteSupportingFileAsync(Stream stream, string fileName, string parentFileId, string supportingFileType) {
			return await UploadAndCompleteSupportingFileAsync(stream, fileName, parentFileId, supportingFileType, CancellationToken.None).ConfigureAwait(false);
		}

		/// <summary>
		/// Uploads data from the passed-in stream, which is assumed to be backed by some sort of file.
		/// </summary>
		/// <param name="stream">The input stream.</param>
		/// <param name="fileName">The filename for the file that is on the other end of the pipe (GIF, MP4, ZIP, etc).</param>
		/// <param name="token">A cancellation token.</param>
		/// <returns>The metadata of the uploaded file.</returns>
		public async Task<FileMetadata> UploadAndCompleteAsync(Stream stream, string fileName, CancellationToken token) {
			return await UploadPrivateAsync(stream, fileName, token).ConfigureAwait(false);
		}

		public async Task<FileMetadata> UploadAndCompleteSupportingFileAsync(Stream stream, string fileName, string parentFileId, string supportingFileType, CancellationToken token) {
			return await UploadSupportingFilePrivateAsync(stream, fileName, parentFileId, supportingFileType, token).ConfigureAwait(false);
		}

		private async Task<FileMetadata> UploadSupportingFilePrivateAsync(string filePath, string parentFileId, string supportingFileType,
			CancellationToken token, IFile file) {

			// Same path handling as the plain upload, but routed to the supporting-file details.
			if (!await file.ExistsAsync(filePath).ConfigureAwait(false)) {
				throw new FileNotFoundException($"Could not find file {filePath} to upload");
			}
#pragma warning disable 728
			using (Stream fileStream = await file.OpenReadAsync(filePath).ConfigureAwait(false)) {
				return await UploadSupportingFilePrivateAsync(fileStream, Path.GetFileName(filePath), parentFileId, supportingFileType, token).ConfigureAwait(false);
			}
#pragma warning restore 728
		}

		private async Task<FileMetadata> UploadPrivateAsync(Stream stream, string fileName, CancellationToken token) {
			// CreateNewUploadDetails rejects a blank name before any request is sent.
			return await UploadAndCompleteAsync(stream, fileName, token, CreateNewUploadDetails(fileName)).ConfigureAwait(false);
		}

		private async Task<FileMetadata> UploadSupportingFilePrivateAsync(Stream stream, string fileName, string parentFileId, string supportingFileType, CancellationToken token) {
			// Carries the parent id and type plus the client's current hint and shared storage id.
			// Unlike CreateNewUploadDetails, no blank-name check happens here.
			var uploadDetails = new NewUploadDetails(fileName, parentFileId, supportingFileType) {
				MultiplexingHint = this.MultiplexingHint,
				SharedStorageId = SharedStorageId
			};

			return await UploadAndCompleteAsync(stream, fileName, token, uploadDetails).ConfigureAwait(false);
		}

		public async Task<NewResult> NewUploadAsync(string fileName) {
			return await NewUploadAsync(CreateNewUploadDetails(fileName)).ConfigureAwait(false);
		}

		public async Task<NewResult> NewUploadAsync(NewUploadDetails uploadDetails) {
			return await StorageApi.NewUploadAsync(uploadDetails).ConfigureAwait(false);
		}

		private NewUploadDetails CreateNewUploadDetails(string fileName) {
			// A blank name throws before any request. Hint and shared storage id are copied from
			// the current settings.
			if (string.IsNullOrWhiteSpace(fileName)) {
				throw new ArgumentException("File name was null or whitespace.");
			}
			return new NewUploadDetails(fileName) {
				MultiplexingHint = this.MultiplexingHint,
				SharedStorageId = SharedStorageId
			};
		}

		private async Task<FileMetadata> UploadAndCompleteAsync(Stream stream, string fileName, CancellationToken token, NewUploadDetails uploadDetails) {
			// First creates the upload to obtain the storage file id, then uploads the chunks and
			// completes against that id.
			var result = await NewUploadAsync(uploadDetails).ConfigureAwait(false);
			return await UploadAndCompleteAsync(stream, fileName, token, result.FileId).ConfigureAwait(false);
		}

		/// <summary>
		/// Splits the stream into chunks and uploads them, without completing the upload.
		/// </summary>
		/// <param name="stream">The stream that contains the data being uploaded.</param>
		/// <param name="fileName">The filename of the data being uploaded.</param>
		/// <param name="token">The cancellation token that can be called to stop the file upload process.</param>
		/// <param name="storageFileId">The Storage related file Id that will be used for uploading chunks.</param>
		/// <returns>The chunks that were uploaded.</returns>
		public async Task<List<ChunkMetadata>> UploadFileChunksAsync(Stream stream, string fileName, CancellationToken token, string storageFileId) {
			// Both capabilities are required: Length gives the total size, and ReadChunkFromStream
			// seeks to each chunk's start.
			if (!stream.CanRead || !stream.CanSeek) {
				throw new ArgumentException("Unsupported stream type given.");
			}

			long totalBytes = stream.Length;
			// A zero-progress event fires before any request is sent.
			OnUploadProgressChanged(new UploadProgressEventArgs(fileName, totalBytes, 0));
			var chunkCalculator = new ExpectedChunkCalculator(ChunkSize);
			// The same list is returned so the caller can pass it to CompleteAsync when chunks and
			// completion are done separately.
			List<ChunkMetadata> expectedChunks = chunkCalculator.Calculate(totalBytes);
				
			await UploadChunksAsync(storageFileId, stream, expectedChunks, fileName, totalBytes, token).ConfigureAwait(false);

			return expectedChunks;
		}

		/// <summary>
		/// Calls the storage API complete method and returns the metadata for the uploaded file.
		/// </summary>
		/// <returns>The metadata of the uploaded file.</returns>
		public async Task<FileMetadata> CompleteAsync(string fileName, string storageFileId,
			List<ChunkMetadata> expectedChunks) {
			// UploadCompleted fires after the complete call succeeds but before the metadata
			// fetch, so handlers still run if that fetch throws.
			await StorageApi.CompleteAsync(storageFileId, expectedChunks, ConflictHandlingMode.ForceReUpload)
				.ConfigureAwait(false);

			OnUploadComplete(new UploadCompletedEventArgs(fileName));
			return await GetFileMetadataAsync(storageFileId).ConfigureAwait(false);
		}

		/// <summary>
		/// Entry point for a file id obtained earlier through NewUploadAsync.
		/// </summary>
		public async Task<FileMetadata> UploadAndCompleteAsync(Stream stream, string fileName,
			CancellationToken token, string storageFileId) {
			List<ChunkMetadata> expectedChunks =
				await UploadFileChunksAsync(stream, fileName, token, storageFileId).ConfigureAwait(false);
			return await CompleteAsync(fileName, storageFileId, expectedChunks).ConfigureAwait(false);
		}

		public async Task<FileMetadata> GetFileMetadataAsync(string fileId) {
			// Only null is rejected here; blank ids go on to the API, whereas DeleteFileAsync
			// rejects them.
			if (fileId == null) {
				throw new ArgumentNullException(nameof(fileId), "FileId cannot be null.");
			}

			return await StorageApi.GetFileMetadataAsync(fileId).ConfigureAwait(false);
		}

		public async Task<FileMetadata> GetFileMetadataAsync(string fileId, DateTime expiryTime) {
			if (fileId == null) {
				throw new ArgumentNullException(nameof(fileId), "FileId cannot be null.");
			}
			return await StorageApi.GetFileMetadataAsync(fileId, expiryTime).ConfigureAwait(false);
		}

		public async Task<string> CreateFileFromUrlAsync(string fileUrl) {
			// Absent name and content type are sent as string.Empty.
			return await CreateFileFromUrlAsync(fileUrl, string.Empty, string.Empty).ConfigureAwait(false);
		}

		public async Task<string> CreateFileFromUrlAysnc(string fileUrl, string contentType) {
			return await CreateFileFromUrlAsync(fileUrl, string.Empty, contentType).ConfigureAwait(false);
		}

		public async Task<string> CreateFileFromUrlAsync(string fileUrl, string fileName, string contentType) {
			Uri url;
			// Only absolute URIs pass. The original string is sent, not the parsed Uri, and
			// SharedStorageId is not part of these details.
			if (!Uri.TryCreate(fileUrl, UriKind.Absolute, out url)) {
				throw new ArgumentException("fileUrl must be a valid URI.", nameof(fileUrl));
			}

			var result = await StorageApi.NewUploadFromUrlAsync(new NewUploadFromUrlDetails {
				FileUrl = fileUrl,
				MultiplexingHint = MultiplexingHint,
				ContentType = contentType,
				FileName = fileName
			}).ConfigureAwait(false);

			return result.FileId;
		}

		public async Task<string> CopyFileAsync(string existingFileId) {
			var copyResult = await StorageApi.CopyFileAsync(new CopyFileDetails {
				ExistingFileId = existingFileId
			}).ConfigureAwait(false);

			return copyResult.FileId;
		}

		public async Task DeleteFileAsync(string fileId) {
			if (string.IsNullOrWhiteSpace(fileId)) {
				throw new ArgumentException("FileId cannot be null or whitespace.", nameof(fileId));
			}

			await StorageApi.DeleteFileAsync(fileId).ConfigureAwait(false);
		}

		private async Task UploadChunksAsync(string fileId, Stream stream, IEnumerable<ChunkMetadata> chunks,
			string filename, long totalBytes, CancellationToken token) {

			// Chunk reads are lazy: ReadChunkFromStream runs as the foreach below enumerates
			// batches. Every seek and read therefore happens one at a time on the loop's own flow,
			// and only the uploads run in parallel.
			var chunkBatcher = new ChunkBatcher(ChunksPerRequest);
			IEnumerable<IChunkBatch> batches = chunkBatcher.PartitionChunksIntoBatches(
				chunks.Select(chunkMetaData => ReadChunkFromStream(fileId, stream, chunkMetaData)));

			// The semaphore caps batch uploads in flight at MaxConcurrentRequestsPerUpload, 4 by
			// default. The next batch is read before its slot is awaited, so one more batch may
			// sit in memory while waiting.
			using (var throttlingSemaphore = new SemaphoreSlim(MaxConcurrentRequestsPerUpload)) {
				List<Task> tasks = new List<Task>();
				long bytesSent = 0L; // No concurrency, no volatile needed
				try {
					foreach (IChunkBatch batch in batches) {
						token.ThrowIfCancellationRequested();
						// The wait honours the token, and a cancellation lands in the catch below.
						await throttlingSemaphore.WaitAsync(token).ConfigureAwait(false);

						var localBatch = batch;
						var semaphore = throttlingSemaphore;
						tasks.Add(Task.Run(async () => {
							try {
								await localBatch.UploadToAsync(StorageApi).ConfigureAwait(false);
							} finally {
								// Releasing in finally frees the slot even when the upload throws.
								semaphore.Release();
							}
						}, token));
						// Bytes are counted when a batch is scheduled, not when it finishes. For
						// batches of 4 MiB, 4 MiB and 2 MiB, events report 4,194,304, 8,388,608
						// and 10,485,760 bytes, possibly before any upload has finished.
						bytesSent += batch.Size;

						OnUploadProgressChanged(new UploadProgressEventArgs(filename, totalBytes, bytesSent));
					}
				} catch {
					try {
						await Task.WhenAll(tasks.ToArray()).ConfigureAwait(false);
					} catch {
					}
					throw;
				}
				// On the normal path, awaiting here surfaces an upload failure, such as the
				// batches' UploadFailedException.
				await Task.WhenAll(tasks.ToArray()).ConfigureAwait(false);
			}
		}

        private ChunkData ReadChunkFromStream(string fileId, Stream stream, ChunkMetadata chunkMetadata) {
			// Chunk N starts at N × ChunkSize. With 4,194,304-byte chunks, index 2 seeks to
			// 8,388,608.
			stream.Seek(chunkMetadata.Index * ChunkSize, SeekOrigin.Begin);
			byte[] data = ReadBytes(stream, chunkMetadata.SizeInBytes);
             return new ChunkData(fileId, chunkMetadata.Index, data);            
        }

		private static byte[] ReadBytes(Stream stream, int bytes) {
			byte[] data = new byte[bytes];
			int offset = 0;
			while (offset < bytes) {
				// Read may return fewer bytes than asked, so the loop continues until the chunk is
				// full. A return of 0 means the stream ended early and raises ArgumentException
				// with the counts. A size of 0 returns an empty array without reading.
				int numBytesRead = stream.Read(data, offset, bytes - offset);
				if (numBytesRead == 0) {
					throw new ArgumentException($"Expected stream to contain {bytes} more bytes, but hit end of stream after {offset} bytes");
				}

				offset += numBytesRead;
			}
			return data;
		}
    }
}
