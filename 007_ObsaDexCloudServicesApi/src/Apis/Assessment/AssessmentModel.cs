using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
	public class AssessmentModel
	{
		public Uri EditUrl { get; set; }	// The url to link to in order to view edit this assessment

		public Uri ResultsUrl { get; set; }	// The url to link to in order to view results for this assessment

		public DateTime? CreateDate { get; set; }	// The date that this assessment was created

		public bool HasBeenPublished { get; set; }	// Has this assessment ever been published?

		public string Id { get; set; }	// The id associated with this assessment

		public string Title { get; set; }	// The display title for the assessment

		public Dictionary<int, List<AssessmentQuestion>> QuestionSets { get; set; }	// The (possibly updated) questions for this assessment

		public bool IsGradable { get; set; } // Does this assessment have a correct answer?

		public bool CanEdit { get; set; } // Can the owner edit this assessment?

		public string Email { get; set; }

		public string MediaUrl { get; set; }

		public bool RequireUserId { get; set; }

		public bool SendNightlyEmail { get; set; }

		public bool IsGraded { get; set; }

		public string MediaType { get; set; }

		public bool HasUnpublishedChanges { get; set; }

		public bool IncludeLinkToResultsServiceInEmail { get; set; }

		public string ObsaDexId { get; set; }   // The TSCID of the user that this assessment belongs to

		public TimeSpan? Duration { get; set; }  // The length of the video this assessment is associated with, if any

		public AssessmentModel()
		{
		}

		public AssessmentModel(CreateAssessmentResponseModel result)
		{
			Id = result.Id;
			HasBeenPublished = false;
			CreateDate = DateTime.UtcNow;
			EditUrl = result.EditUrl;
			ResultsUrl = result.ResultsUrl;
		}
	}
}
