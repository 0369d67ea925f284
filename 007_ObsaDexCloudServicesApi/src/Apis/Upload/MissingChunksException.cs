/*
 * Exception that can carry a list of chunk descriptors along with the usual message and inner
 * exception.
 */
using System;
using System.Collections.Generic;
using ObsaDex.CloudServices.Api.Models;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class MissingChunksException : Exception
	{
		/// <summary>
		/// Stays null when a constructor without a chunk list is used, so check it before
		/// enumerating.
		/// </summary>
		public List<ChunkMetadata> MissingChunks { get; private set; }
		public MissingChunksException() { }

		public MissingChunksException(string message) : base(message) { }

		public MissingChunksException(string message, Exception exception) : base(message, exception) { }

		/// <summary>
		/// With no message given, the base Exception supplies its default text.
		/// </summary>
		public MissingChunksException(List<ChunkMetadata> missingChunks)
		{
			MissingChunks = missingChunks;
		}

		public MissingChunksException(string message, List<ChunkMetadata> missingChunks) : base(message)
		{
			MissingChunks = missingChunks;

		}

		public MissingChunksException(string message, Exception exception, List<ChunkMetadata> missingChunks) 
			: base(message, exception)
		{
			MissingChunks = missingChunks;
		}
	}
}
