using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.Apis.Survey {
	public interface ISurveyApi {
		Task<UserSurveyResponses> GetSurveyResponsesAsync(string product, string obsaDexId, string surveyId);
	}
}
