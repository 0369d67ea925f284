namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
	public class CreateAssessmentRequestModel
	{
		public string StorageMediaId { get; set; }  // The storage media id for the underlying video

		public string Title { get; set; }   // The display title for the assessment

		public string Email { get; set; }  // The email address to notify when new submissions have been received for this assessment

		public bool GatherViewersIdentity { get; set; } // Should the viewer's name and email be collected before displaying the assessment?

		public string ShareUrl { get; set; }  // The url to display to share this assessment

		public string EmbedUrl { get; set; }  // The url to display to embed this assessment
	}
}
