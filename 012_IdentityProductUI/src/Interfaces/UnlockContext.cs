namespace Identity.Product.UI.Interfaces
{
    public enum UnlockContext
    {
        /// <summary>
        /// e.g. user clicked 'Unlock in Menu'
        /// </summary>
        UserInitiated,

        /// <summary>
        /// e.g. A server poll picks up the Trial = FALSE flag and the user chose to finish update via
        /// the Update Available popup
        /// </summary>
        KeyPolledUserSelected,

        /// <summary>
        /// e.g. A server poll picks up the Trial = FALSE flag and we automatically apply the unlock
        /// without presenting any information to the user
        /// </summary>
        KeyPolledAutomatic,
    }
}
