namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
	public interface IAssessmentApi
	{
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
