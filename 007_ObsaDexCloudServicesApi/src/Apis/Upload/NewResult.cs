/*
 * Data contract that maps the serialized names fileId and fileUri to a file id and URI.
 */
using System.Runtime.Serialization;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	[DataContract]
	public class NewResult
	{
		[DataMember(Name = "fileId")]
		public string FileId { get; set; }

		[DataMember(Name = "fileUri")]
		public string FileUri { get; set; }
	}
}
