namespace Identity.Product.UI.Interfaces
{
    public interface ITrialManager
    {
        /// <summary>
        /// Call to request a trial extension
        /// </summary>
        /// <returns>True if successful, false otherwise</returns>
        bool ExtendTrial();

        /// <summary>
        /// Resets free trial
        /// </summary>
        ///
        /// <returns>True if successful, false otherwise</returns>
        bool TrialReset();

        /// <summary>
        /// Call to update state after welcome has been displayed
        /// </summary>
        void OnTrialWelcomeComplete();
    }
}
