namespace ObsaDex.CloudServices.Api.Apis.Survey {
	public interface ISurveyApi {
	}
}
