namespace Identity.Product.UI.Interfaces.Window
{
    public interface IIdentity : IWindow
    {
        /// <summary>
        /// Updates the profile and product information displayed in the main UI
        /// </summary>
        /// <param name="signedin">True to set to signed in (need valid user info), false to set to unlocked</param>
        /// <param name="displayName">Display name to show if signed in (profile picture + name)</param>
        /// <param name="email">Email to display. This string will be left-truncated with an ellipsis if too long
        /// and any un-displayed text will be available in a tooltip. To prevent this, pass in the short-form email obtained via
        /// server.GetShortEmail(email)</param>
        void Update(bool signedin, bool trialExpired, string displayName, string email, string pictureUrl);

        /// <summary>
        /// Updates the trial version information displayed in the main UI
        /// </summary>
        /// <param name="trialLength">Total length of trial in days</param>
        /// <param name="trialDaysLeft">How long has elapsed in the current trial period, in days</param>
        void UpdateTrial(int trialLength, int trialDaysLeft, bool trialIsExtended, bool trialExpired);
    }
}
