/*
 * Uploads one chunk in its own storage API request, rethrowing storage API failures as
 * UploadFailedException so callers see one failure type.
 */
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Upload;
using ObsaDex.CloudServices.Api.SystemWrapper;

namespace ObsaDex.CloudServices.Api.Clients.Upload {
	internal class SingleChunkBatch : IChunkBatch {
		private readonly ChunkData _chunkData;

		public SingleChunkBatch(ChunkData chunkData) {
			_chunkData = chunkData;
		}

		public async Task UploadToAsync(IObsaDexStorageApi storageApi) {
			try {
				var stream = new MemoryStreamWrap(_chunkData.GetChunkStream());
								await storageApi.UploadFileChunkAsync(_chunkData.FileId, _chunkData.Index, stream, _chunkData.Size).ConfigureAwait(false);
			} catch (StorageApiException e) {
				throw new UploadFailedException(e.Message, e);
			}
		}

		public long Size => _chunkData.Size;
	}
}
