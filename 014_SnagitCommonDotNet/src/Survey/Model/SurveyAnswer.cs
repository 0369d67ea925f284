/*
 * Turns an answered or skipped survey question into the record that is saved. The English question
 * text and the English and analytics answer texts are copied from the question at its selected
 * index. SaveState is left out of the JSON while it holds its default.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace SnagitCommonDotNet.Survey.Model
{
   public class SurveyAnswer
   {
      public SurveyAnswer()
      {
      }

      public SurveyAnswer(Survey survey, bool isSkipped = false, bool isTrialMode = false,
         AnswerSaveState saveState = AnswerSaveState.Undefined)
      {
         // An invalid survey leaves every property at its default, so the result has a null
         // SurveyId.
         if (survey.IsValid() == false)
         {
            return;
         }

         SurveyId = survey.Id;
         QuestionText = survey.QuestionEn;
         UserAnalyticsQuestionId = survey.UserAnalyticsQuestionId;
         // A skipped question, or one with Selected still at -1, keeps AnswerText and
         // UserAnalyticsAnswerText null. For example, Selected 2 takes AnswersEn[2].
         if (isSkipped == false && survey.Selected > -1)
         {
            AnswerText = survey.AnswersEn?[survey.Selected];
            UserAnalyticsAnswerText = survey.AnswersUserAnalytics?[survey.Selected];
         }

         SendToApiServer = survey.SendToApiServer;
         SaveState = saveState;

         IsSkipped = isSkipped;
         IsTrialMode = isTrialMode;
      }

      public string SurveyId { get; set; }
      public string QuestionText { get; set; }
      public string AnswerText { get; set; }
      public string UserAnalyticsQuestionId { get; set; }
      public string UserAnalyticsAnswerText { get; set; }
      public bool SendToApiServer { get; set; }
      public bool IsSkipped { get; set; }
      public bool IsTrialMode { get; set; }

      /// <summary>
      /// With DefaultValueHandling.Ignore, Undefined is not written to JSON and is the value used
      /// when the property is absent on read.
      /// </summary>
      [DefaultValue(AnswerSaveState.Undefined)]
      [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
      public AnswerSaveState SaveState { get; set; }
   }
}
