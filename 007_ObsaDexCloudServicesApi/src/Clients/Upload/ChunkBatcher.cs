/*
 * Splits a sequence of chunks into upload batches. When the configured count is 1, each chunk
 * becomes its own SingleChunkBatch. Otherwise, runs of that many consecutive chunks are wrapped in
 * a MultipleChunkBatch.
 */
using System.Collections.Generic;
using System.Linq;
using ObsaDex.CloudServices.Api.Apis.Upload;

namespace ObsaDex.CloudServices.Api.Clients.Upload {
	internal class ChunkBatcher : IChunkBatcher {
		private readonly uint _chunksPerRequest;

		public ChunkBatcher(uint chunksPerRequest) {
			_chunksPerRequest = chunksPerRequest;
		}

		public IEnumerable<IChunkBatch> PartitionChunksIntoBatches(IEnumerable<ChunkData> chunkData) {
			if (_chunksPerRequest == 1) return chunkData.Select(chunk => new SingleChunkBatch(chunk));
			// Chunks are grouped by integer division of their position. With 3 per request,
			// positions 0–2 form group 0 and positions 3–4 form group 1, so the last batch can be
			// smaller. GroupBy reads the whole input on first enumeration, while the single-chunk
			// path above stays lazy.
			return chunkData
				.Select((data, index) => new { ChunkIndex = index, Chunk = data })
				.GroupBy(intermediary => intermediary.ChunkIndex / _chunksPerRequest)
				.Select(grouping => new MultipleChunkBatch(grouping.Select(intermediary => intermediary.Chunk)));
		} 
	}
}
