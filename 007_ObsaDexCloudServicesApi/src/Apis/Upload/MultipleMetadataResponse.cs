/*
 * One metadata result with its batch status; FileMetadataApi keeps only items whose status is Ok.
 */
namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class MultipleMetadataResponse
	{
		public MetadataResponse Result { get; set; }
		public BatchItemResultStatusEnum StatusCode { get; set; }
	}
}
