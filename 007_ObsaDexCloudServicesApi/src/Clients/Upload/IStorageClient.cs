using System.Collections.Generic;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Upload;
using ObsaDex.CloudServices.Api.Models;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.SystemWrapper;

namespace ObsaDex.CloudServices.Api.Clients.Upload {
	public interface IStorageClient {
		Task<FileMetadata> UploadAndCompleteAsync(string filePath, IFile file);
	}

	public interface IStorageClientFactory {
		IStorageClient Create(IOauth2AccessTokenProvider accessTokenProvider, StorageClientConfig storageClientConfig);
	}

	public interface IChunkBatch {
		Task UploadToAsync(IObsaDexStorageApi storageApi);
		long Size { get; }
	}

	internal interface IChunkBatcher {
		IEnumerable<IChunkBatch> PartitionChunksIntoBatches(IEnumerable<ChunkData> chunkData);
	}
}
