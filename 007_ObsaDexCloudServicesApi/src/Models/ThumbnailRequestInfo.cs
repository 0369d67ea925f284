namespace ObsaDex.CloudServices.Api.Models
{
	/// <summary>
	/// Request object for GetThumbnailFrameAsync()
	/// </summary>
	public class ThumbnailRequestInfo
	{
		/// <summary>
		/// The file name of the frame to be returned
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		/// Optional file folder				
		/// </summary>
		public string Folder { get; set; }

		/// <summary>
		/// Optional time offset in the video of the thumbnail to be returned		
		/// </summary>
		public double TimeOffsetInSeconds { get; set; }

		/// <summary>
		/// Optional min dimension of returned thumbnail, preserves aspect ratio
		/// </summary>
		public int? MinDimension { get; set; }

		public ThumbnailRequestInfo(string fileName)
		{
			FileName = fileName;
		}
	}
}
