/*
 * One survey question as bound to the window: question and answers in the user's language, English
 * copies and analytics identifiers filled in by the loader, trial and paid audience flags, and the
 * chosen answer index.
 */
namespace SnagitCommonDotNet.Survey.Model
{
   public class Survey
   {
      public string Question        {get; set;}
      public string QuestionEn      {get; set;}
      public string Id              {get; set;}
      public string[] Answers       {get; set;}
      public string[] AnswersEn     {get; set;}
      public string[] AnswersUserAnalytics { get; set; }
      public string UserAnalyticsQuestionId { get; set; }
      public bool ShowTrialUser { get; set; } = true;
      public bool ShowPaidUser { get; set; } = true;
      public int Selected      { get; set; } = -1; //Used to store the selected answer
      public bool SendToApiServer { get; set; } = true;

      public bool IsValid()
      {
         // A question is valid only with non-empty text and at least one answer.
         return string.IsNullOrEmpty(Question) == false && Answers != null && Answers.Length > 0;
      }
   }
}
