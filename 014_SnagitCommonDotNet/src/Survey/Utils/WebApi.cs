/*
 * Implements the survey web API by forwarding the answered check and the answer post to an
 * identity wrapper controller, which does the actual work.
 */
namespace SnagitCommonDotNet.Survey.Utils
{
    using SnagitCommonDotNet.IdentityIntegration;

    public class WebApi : IWebApi
    {
        private IObsaDexIdentityWrapperController _identityWrapper;

        public WebApi(IObsaDexIdentityWrapperController identityWrapper)
        {
            _identityWrapper = identityWrapper;
        }

        public bool IsQuestionAnswered(string surveyId)
        {
            return _identityWrapper.HasSurveyAnswer();
        }

        /// <summary>
        /// optUserIntoEmailMarketing defaults to false and is forwarded unchanged along with the
        /// other values.
        /// </summary>
        public bool PostAnswer(string surveyId, string questionText, string answerText, bool optUserIntoEmailMarketing = false)
        {
            return _identityWrapper.PostSurveyAnswer(surveyId, questionText, answerText, optUserIntoEmailMarketing);
        }
    }
}
