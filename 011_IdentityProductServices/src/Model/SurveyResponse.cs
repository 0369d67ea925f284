/*
 * Pairs the text of one survey question with the answer text given.
 */
namespace Identity.Product.Services.Model
{
    public class SurveyResponse
    {
        public string AnswerText { get; set; }
        public string QuestionText { get; set; }
    }
}
