/*
 * Bundles a file ID, an optional source file ID and a list of thumbnail requests; the two-argument
 * constructor calls the three-argument one with a null source file ID.
 */
using System.Collections.Generic;

namespace ObsaDex.CloudServices.Api.Models
{
	public class ThumbnailRequest
	{ 
		public string FileId { get; set; }

		public string SourceFileId { get; set; }

		public List<ThumbnailRequestInfo> Thumbnails { get; set; }

		public ThumbnailRequest(string fileId, List<ThumbnailRequestInfo> thumbnails) : this(fileId, null, thumbnails)
		{
		}

		public ThumbnailRequest(string fileId, string sourceFileId, List<ThumbnailRequestInfo> thumbnails)
		{
			FileId = fileId;
			SourceFileId = sourceFileId;
			Thumbnails = thumbnails;
		}
	}
}
