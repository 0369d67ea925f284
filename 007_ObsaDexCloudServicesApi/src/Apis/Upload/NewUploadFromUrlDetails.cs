/*
 * Settable details for an upload taken from a URL: its address, content type, file name and
 * multiplexing hint.
 */
using ObsaDex.CloudServices.Api.MultiplexingHint;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class NewUploadFromUrlDetails
	{
		public string FileUrl { get; set; }
		public IMultiplexingHint MultiplexingHint { get; set; }
		public string ContentType { get; set; }
		public string FileName { get; set; }
	}
}
