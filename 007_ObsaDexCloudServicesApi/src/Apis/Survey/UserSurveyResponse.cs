/*
 * One answered survey question, together with details of the responding user and their download,
 * read from the survey service's reply as part of UserSurveyResponses.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Survey {
	public class UserSurveyResponse {
		public string AnswerText { get; set; }
		public string QuestionText { get; set; }
		public string ClientId { get; set; }
		public string ObsaDexId { get; set; }
		public string Email { get; set; }
		public string Language { get; set; }
		public string Platform { get; set; }
		public string Product { get; set; }
		public DateTime DownloadDate { get; set; }
		public string DownloadSource { get; set; }
		public bool IsUserOptedInForEmailMarketing { get; set; }
	}
}
