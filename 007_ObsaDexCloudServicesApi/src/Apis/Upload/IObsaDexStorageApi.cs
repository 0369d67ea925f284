using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Models;
using ObsaDex.CloudServices.Api.SystemWrapper;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public interface IObsaDexStorageApi
	{
		Task<NewResult> NewUploadAsync(NewUploadDetails newUploadDetails);
		Task<NewResult> NewUploadFromUrlAsync(NewUploadFromUrlDetails newUploadDetails);
		Task<FileMetadata> ChangeFileOwnerAsync(string fileId, string newObsaDexId);
		Task UploadFileChunkAsync(string id, long chunkIndex, IReadOnlyStreamWrap stream, int sizeInBytes);
		Task UploadFileChunkMultipleAsync(string id, IDictionary<ChunkMetadata, IReadOnlyStreamWrap> chunks);
		Task<FileMetadata> GetFileMetadataAsync(string fileId);
		Task<FileMetadata> GetFileMetadataAsync(string fileId, DateTime expiryTime);
		Task CompleteAsync(string id, List<ChunkMetadata> expectedChunks, ConflictHandlingMode conflictHandlingMode);
		Task<NewResult> CopyFileAsync(CopyFileDetails copyFileDetails);
		Task DeleteFileAsync(string fileId);
	}

	public interface IFileMetadataApi
	{
	}

	public interface IThumbnailApi
	{
	}

	public interface IThumbnail
	{
		string Url { get; }
		Task<bool> IsReadyAsync(HttpClient httpClient);
	}

	public enum ConflictHandlingMode
	{
		ForceReUpload
	}

	public enum BatchItemResultStatusEnum
	{
		Ok
	}
}
