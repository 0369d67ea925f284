using System;

namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
	public class CreateAssessmentResponseModel
	{
		public Uri EditUrl { get; set; }	// The url to link to in order to edit results for this assessment

		public Uri ResultsUrl { get; set; }	// The url to link to in order to view results for this assessment

		public string Id { get; set; }	// The id associated with this assessment
	}
}
