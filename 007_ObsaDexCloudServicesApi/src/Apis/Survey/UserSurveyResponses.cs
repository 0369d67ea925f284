/*
 * SurveyApi result: a survey id and its list of answers.
 */
using System.Collections.Generic;

namespace ObsaDex.CloudServices.Api.Apis.Survey {
	public class UserSurveyResponses {
		public string SurveyId { get; set; }
		public List<UserSurveyResponse> SurveyResponses { get; set; }
	}
}
