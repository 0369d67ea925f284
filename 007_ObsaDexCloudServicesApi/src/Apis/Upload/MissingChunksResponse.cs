/*
 * Data contract that maps the serialized member missingChunks to a list of chunk descriptors.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ObsaDex.CloudServices.Api.Models;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	[DataContract]
	public class MissingChunksResponse
	{
		[DataMember(Name = "missingChunks")]
		public List<ChunkMetadata> MissingChunks { get; set; }
	}
}
