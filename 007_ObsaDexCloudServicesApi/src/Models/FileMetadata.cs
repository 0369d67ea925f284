using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObsaDex.CloudServices.Api.Models
{
	/// <summary>
	/// A chunk's metadata containing the index and size.
	/// </summary>
	[DataContract]
	public class ChunkMetadata
	{
		/// <summary>
		/// The index of this chunk (i.e. the first chunk of 1,000,000 bytes is index 0, the second is 1, and so on)
		/// </summary>
		[DataMember(Name = "index")]
		public long Index { get; set; }

		/// <summary>
		/// The size of this chunk, in bytes
		/// </summary>
		[DataMember(Name = "sizeInBytes")]
		public int SizeInBytes { get; set; }
	}

	[DataContract]
	public class FileMetadata
	{
		/// <summary>
		/// The filename. If no filename is provided in the POST, the filename will be temp.mp4.  Avoid using spaces which are be replaced with underscore characters.
		/// </summary>
		/// <value>The filename.</value>
		[DataMember(Name="fileName")]
		public string FileName { get; set; }

		/// <summary>
		/// The file Id. This Id is used when getting content and making updates.
		/// </summary>
		/// <value>The file identifier.</value>
		[DataMember(Name="fileId")]
		public string FileId { get; set; }

		/// <summary>
		/// Whether the upload is complete.
		/// </summary>
		/// <value><c>true</c> if this instance is complete; otherwise, <c>false</c>.</value>
		[DataMember(Name="isComplete")]
		public bool IsComplete { get; set; }

		/// <summary>
		/// A single content uri. If the file is complete, the content uri will be provided.
		/// </summary>
		/// <value>The content URI.</value>
		[DataMember(Name="contentUri")]
		public Uri ContentUri { get; set; }

		/// <summary>
		/// The source uri. Automatically generated Uri encapsulating a call to get the source video of a Content Edit.
		/// </summary>
		[DataMember(Name="sourceUri")]
		public Uri SourceUri { get; set; }

		/// <summary>
		/// The chunks that have been successfully uploaded
		/// </summary>
		[DataMember(Name="uploadedChunks")]
		public List<ChunkMetadata> UploadedChunks { get; set; }

		/// <summary>
		/// The ObsaDex Id of the OAuth authorized user that created the file.
		/// </summary>
		[DataMember(Name = "ownerObsaDexId")]
		public string OwnerObsaDexId { get; set; }
	}
}
