using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
	public interface IAssessmentApi
	{
		IMultiplexingHint AssessmentMultiplexingHint { get; set; }
		Task<AssessmentModel> GetAssessmentAsync(string assessmentId);
		Task<AssessmentResponses> GetAssessmentResponsesAsync(string assessmentId);
		Task<AnalyticsReportResponse> GetAnalyticsReportAsync(string id, bool includeObsaDexUsersOnly = true);
		Task<string> GetAssessmentDetailsCsvAsync(string id);
		Task<string> GetAssessmentAnalyticsCsvAsync(string id);
		Task<CreateAssessmentResponseModel> CreateAssessmentAsync(CreateAssessmentRequestModel createAssessmentRequestModel);
		Task<bool> DeleteAssessmentAsync(string assessmentId, bool keepAnalytics);
		Task TransferAssessmentOwnershipAsync(string assessmentId, string newOwnerObsaDexId);
		Task<bool> ClearAssessmentDataAsync(string assessmentId);
		Task SetRequireUserIdAsync(string assessmentId, bool requireUserId);
		Task<CopyAssessmentResponseModel> CopyAssessmentAsync(string assessmentId, CopyAssessmentRequestModel copyAssessmentRequestModel);
	}

	public enum QuestionType
	{
		MultipleChoice,
		TrueFalse
	}

	public class BooleanModel<T>
	{
		public BooleanModel(T value)
		{
			Value = value;
		}

		public T Value { get; }
	}
}
