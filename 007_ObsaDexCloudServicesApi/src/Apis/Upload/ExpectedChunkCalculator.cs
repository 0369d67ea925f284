/*
 * Splits a byte count into chunk descriptors of a fixed size, where every chunk is full size
 * except possibly the last.
 */
using System.Collections.Generic;
using System.Linq;
using ObsaDex.CloudServices.Api.Models;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class ExpectedChunkCalculator
	{
		private readonly int _chunkSize;

		public ExpectedChunkCalculator(int chunkSize)
		{
			_chunkSize = chunkSize;
		}

		public List<ChunkMetadata> Calculate(long totalBytes)
		{
			// Rounds up: 25 bytes with a chunk size of 10 gives 3 chunks of 10, 10 and 5 bytes;
			// zero bytes gives an empty list.
			var numberOfChunks = (int) System.Math.Ceiling((double) totalBytes/_chunkSize);

			var bytesLeft = totalBytes;

			return Enumerable.Range(0, numberOfChunks)
				.Select(chunkIndex =>
				        {
					        var chunk = new ChunkMetadata
						        {
							        Index = chunkIndex,
							        SizeInBytes = (int) System.Math.Min(bytesLeft, _chunkSize)
						        };
					        // ToList runs the selector in order, so this captured counter gives
					        // each chunk its remaining size.
					        bytesLeft -= _chunkSize;
					        return chunk;
				        })
				.ToList();
		}
	}
}
