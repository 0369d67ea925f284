namespace SnagitCommonDotNet.IdentityIntegration
{
    /// <summary>
    /// Controls sign in and survey answers for the identity service.
    /// </summary>
    public interface IObsaDexIdentityWrapperController
    {
        /// <summary>
        /// Posts the survey answer.
        /// </summary>
        /// <param name="surveyId">The survey identifier.</param>
        /// <param name="questionText">The question text.</param>
        /// <param name="answerText">The answer text.</param>
        /// <param name="optUserIntoEmailMarketing">if set to <c>true</c> [opt user into email marketing].</param>
        /// <returns></returns>
        bool PostSurveyAnswer(string surveyId, string questionText, string answerText, bool optUserIntoEmailMarketing = true);

        /// <summary>
        /// Determines whether this instance has survey answer.
        /// </summary>
        /// <returns>if the instance has a survey answer</returns>
        bool HasSurveyAnswer();

        /// <summary>
        /// Signs the in asynchronous.
        /// </summary>
        void SignInAsync();

        /// <summary>
        /// Refuses the trial survey completion.
        /// </summary>
        void RefuseTrialSurveyCompletion();
    }
}
