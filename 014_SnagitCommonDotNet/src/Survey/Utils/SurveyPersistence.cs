/*
 * Moves a survey answer through a chain of save stages: local settings, then user analytics, then
 * the web API, recording the stage reached in local settings. Each SaveAnswer call restarts from
 * the stored state, so calling it again, or SyncToRemote for all stored answers, resumes after the
 * last stage that succeeded. Skipped answers stop after the local save, and answers with
 * SendToApiServer false become Complete after analytics.
 */
namespace SnagitCommonDotNet.Survey.Utils
{
    using System.Linq;
    using SnagitCommonDotNet.Survey.Model;

    public class SurveyPersistence : ISurveyPersistence
    {
        private readonly IUserAnalytics _userAnalytics;
        private readonly ILocalSettings _localSettings;
        private readonly IWebApi _webApi;

        public SurveyPersistence(ILocalSettings localSettings, IUserAnalytics userAnalytics, IWebApi webApi)
        {
            _localSettings = localSettings;
            _userAnalytics = userAnalytics;
            _webApi = webApi;
        }

        /// <summary>
        /// The answer's own SaveState is overwritten by the persisted one, so the stored state
        /// decides where to resume. Example: stored SavedLocally with SendToApiServer true runs
        /// analytics, moves to SavedToUserAnalytics, and then posts to the web API in the same
        /// call.
        /// </summary>
        public virtual AnswerSaveState SaveAnswer(SurveyAnswer answer)
        {
            var saveState = _localSettings.GetSaveState(answer.SurveyId);
            answer.SaveState = saveState;

            if (answer.SaveState == AnswerSaveState.Complete)
            {
                // nothing to do
                return answer.SaveState;
            }
            // For a new answer, a failed local save leaves it NotAnswered and ends here; success
            // sets SavedLocally and falls through.
            if (answer.SaveState == AnswerSaveState.NotAnswered && !SaveLocally(answer))
            {
                // Stop here if saving locally failed.
                return answer.SaveState;
            }
            // This check runs after the local save, so a skipped answer is still recorded locally
            // but never reaches analytics or the web API.
            if (answer.IsSkipped)
            {
                // we're done; skipped questions aren't saved
                return answer.SaveState;
            }
            if (answer.SaveState == AnswerSaveState.SavedLocally && !SaveToUserAnalytics(answer))
            {
                // Stop here if saving to user analytics failed.
                return answer.SaveState;
            }
            if (answer.SaveState == AnswerSaveState.SavedToUserAnalytics)
            {
                // The web API result is not checked here; the returned state shows whether the
                // answer reached Complete.
                SaveToWebApi(answer);
                return answer.SaveState;
            }

            // Reached, for example, when analytics moved the answer straight to Complete because
            // SendToApiServer is false.
            return answer.SaveState;
        }

        public bool SyncToRemote()
        {
            // Null and skipped entries are filtered out; a null answer list returns false,
            // otherwise the result is true whatever each individual save does.
            var answers = _localSettings.GetAnswers()
                ?.Where(x => x != null && !x.IsSkipped);
            if (answers == null)
            {
                return false;
            }
            foreach (var answer in answers)
            {
                SaveAnswer(answer);
            }
            return true;
        }

        private bool SaveLocally(SurveyAnswer answer)
        {
            var nextSaveState = AnswerSaveState.SavedLocally;
            if (_localSettings.SaveAnswer(answer))
            {
                answer.SaveState = nextSaveState;
                return true;
            }
            return false;
        }

        private bool SaveToUserAnalytics(SurveyAnswer answer)
        {
            // Answers not meant for the API server finish at this stage, so Complete is their
            // final state.
            var nextSaveState = answer.SendToApiServer ?
                AnswerSaveState.SavedToUserAnalytics : AnswerSaveState.Complete;
            // Prevent duplication of the UA questions
            if(_localSettings.GetSaveState(answer.SurveyId) == nextSaveState)
            {
                return true;
            }
            if (_userAnalytics.TrackAnswer(answer.UserAnalyticsQuestionId, answer.UserAnalyticsAnswerText))
            {
                answer.SaveState = nextSaveState;
                // The in-memory state advances even if persisting it fails; SaveAnswer then stops
                // and returns the advanced state, and the next call reads the old stored state and
                // tracks the answer again.
                return _localSettings.SetSaveState(answer, nextSaveState);
            }
            return false;
        }

        private bool SaveToWebApi(SurveyAnswer answer)
        {
            // Prevent duplication of the API questions
            if (_localSettings.GetSaveState(answer.SurveyId) == AnswerSaveState.Complete)
            {
                return true;
            }
            // If the server already has an answer, the post is skipped and the answer is marked
            // Complete locally.
            if (_webApi.IsQuestionAnswered(answer.SurveyId))
            {
                answer.SaveState = AnswerSaveState.Complete;
                return _localSettings.SetSaveState(answer, AnswerSaveState.Complete);
            }
            // IsTrialMode is passed as the API's email-marketing opt-in argument.
            if (_webApi.PostAnswer(answer.SurveyId, answer.QuestionText, answer.AnswerText, answer.IsTrialMode))
            {
                answer.SaveState = AnswerSaveState.Complete;
                return _localSettings.SetSaveState(answer, AnswerSaveState.Complete);
            }
            return false;
        }

        public bool Clear()
        {
            return _localSettings.Clear();
        }

        public bool IsQuestionAnswered(string surveyId)
        {
            // Any stored state other than NotAnswered counts as answered, including a skipped
            // answer saved locally; only otherwise is the web API asked.
            if(_localSettings.GetSaveState(surveyId) != AnswerSaveState.NotAnswered)
            {
                return true;
            }

            if(_webApi.IsQuestionAnswered(surveyId))
            {
                return true;
            }

            return false;
        }

        public bool IsQuestionSkipped(string surveyId)
        {
            // Uses the first stored answer with this survey id; no stored answers or no match
            // gives false.
            return _localSettings.GetAnswers()?.Where(x => x.SurveyId == surveyId)?.FirstOrDefault()?.IsSkipped == true;
        }
    }
}
