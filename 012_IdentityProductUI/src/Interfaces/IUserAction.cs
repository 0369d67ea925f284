namespace Identity.Product.UI.Interfaces
{
    public interface IUserAction
    {
        /// <summary>
        /// Opens link/window for the purchase action
        /// </summary>
        void Purchase();

        /// <summary>
        /// Opens link for the Account page
        /// </summary>
        void ShowMyAccount();

        /// <summary>
        /// Opens link for the online Lost Key page
        /// </summary>
        void LostKey();

        /// <summary>
        /// Opens link for product subscriptions
        /// </summary>
        void Subscribe();

        /// <summary>
        /// Opens link for contact us page
        /// </summary>
        void ContactUs();

        /// <summary>
        /// Opens link for feedback submission
        /// </summary>
        void GiveFeedback();
    }
}
