using System;
using SnagitCommonDotNet.Survey.Model;
using SnagitCommonDotNet.Survey.Utils;
using Xunit;

namespace SnagitCommonDotNet.Tests
{
    public class SurveyTests
    {
        private static Survey.Model.Survey LoadFirstQuestion()
        {
            var surveys = Env.Container.Resolve<ISurveyLoader>().LoadSurveys("JtbdSurvey.json", true);
            var survey = surveys[0];
            survey.Id = Guid.NewGuid().ToString("N");
            survey.Selected = 1;
            return survey;
        }

        [Fact]
        public void ShippedSurveyLoadsWithItsAnalyticsIds()
        {
            var surveys = Env.Container.Resolve<ISurveyLoader>().LoadSurveys("JtbdSurvey.json", false);

            Assert.Equal(2, surveys.Length);
            Assert.Equal("What best describes your role?", surveys[0].QuestionEn);
            Assert.Equal("1", surveys[0].UserAnalyticsQuestionId);
            Assert.Equal("2", surveys[1].AnswersUserAnalytics[1]);
            Assert.Null(Env.Container.Resolve<ISurveyLoader>().LoadSurveys("Missing.json", false));
        }

        [Fact]
        public void AnswerGoesLocalThenAnalyticsThenWebAndIsRemembered()
        {
            var persistence = Env.Container.Resolve<ISurveyPersistence>();
            var survey = LoadFirstQuestion();
            Assert.False(persistence.IsQuestionAnswered(survey.Id));

            var state = persistence.SaveAnswer(new SurveyAnswer(survey, false, true));

            Assert.Equal(AnswerSaveState.Complete, state);
            Assert.Equal("2", Env.Host.CustomProperties[1]);
            Assert.Contains(survey.Id + "=Marketer", Env.Host.PostedAnswers);
            Assert.Equal(AnswerSaveState.Complete, Env.Container.Resolve<ILocalSettings>().GetSaveState(survey.Id));
            Assert.True(persistence.IsQuestionAnswered(survey.Id));
        }

        [Fact]
        public void FailedPostStaysPendingUntilSyncAndSkippedAnswersStayLocal()
        {
            var persistence = Env.Container.Resolve<ISurveyPersistence>();
            var local = Env.Container.Resolve<ILocalSettings>();
            var survey = LoadFirstQuestion();
            var skipped = LoadFirstQuestion();
            lock (Env.Host)
            {
                Env.Host.PostSucceeds = false;
                try
                {
                    Assert.Equal(AnswerSaveState.SavedToUserAnalytics, persistence.SaveAnswer(new SurveyAnswer(survey, false, true)));
                    Assert.Equal(AnswerSaveState.SavedLocally, persistence.SaveAnswer(new SurveyAnswer(skipped, true, true)));
                }
                finally
                {
                    Env.Host.PostSucceeds = true;
                }
            }

            Assert.True(persistence.SyncToRemote());

            Assert.Equal(AnswerSaveState.Complete, local.GetSaveState(survey.Id));
            Assert.True(persistence.IsQuestionSkipped(skipped.Id));
            Assert.DoesNotContain(Env.Host.PostedAnswers, x => x.StartsWith(skipped.Id));
        }
    }
}
