namespace SnagitCommonDotNet.IdentityIntegration
{
    /// <summary>
    /// Interface that takes in and returns the sign in context
    /// </summary>
    public interface IIdentitySignInContextInterop
    {
        /// <summary>
        /// Called when [signed in].
        /// </summary>
        void OnSignedIn();

        /// <summary>
        /// Called when two things happen in a trial welcome window
        /// </summary>
        /// <param name="isRegistered">if set to <c>true</c> if the product is registered.</param>
        void OnTrialWelcomeComplete(bool isRegistered);

        /// <summary>
        /// Called when [first run].for extension products
        /// </summary>
        /// <param name="isRegistered">if set to <c>true</c> [is registered].</param>
        void OnFirstRun(bool isRegistered);

        /// <summary>
        /// Determines whether [is survey in progress].
        /// </summary>
        /// <returns> if the survey is in progress or not</returns>
        bool IsSurveyInProgress();
    }
}
