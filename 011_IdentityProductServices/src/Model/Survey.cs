namespace Identity.Product.Services.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents the persisted state of a survey.  This class is only responsible for remembering which questions have already been seen.
    /// The rules of prioritization are the responsibility of whoever is managing the current survey.
    /// </summary>
    public sealed class Survey
    {
        public string Name { get; set; }
        public List<SurveyResponse> SurveyResponses { get; } = new List<SurveyResponse>();
    }
}
