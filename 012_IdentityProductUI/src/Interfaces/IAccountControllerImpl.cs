namespace Identity.Product.UI.Interfaces
{
    using System.Threading.Tasks;

    using Identity.Product.UI.ViewModel;

    public interface IAccountControllerImpl
    {
        /// <summary>
        /// Launch the popup window that prompts the user to sign in to online account.
        /// </summary>
        void SignInToAccountAsync();

        /// <summary>
        /// Launch the popup window that prompts the user to sign in to online account
        /// in order to retrieve their product key.
        /// </summary>
        void SignInToRetrieveKey();

        /// <summary>
        /// Signs user out of their account, deletes cached authorization data
        /// </summary>
        ///
        /// <param name="signOutOfBrowser">Whether to also sign out of the browser</param>
        ///
        /// <returns>True on success, false if not signed in, etc.</returns>
        bool SignOutOfAccount(bool signOutOfBrowser);

        /// <summary>
        /// Using Key, call server to unlock this product
        /// </summary>
        /// <returns>True if server returns success, false otherwise</returns>
        Task<bool> UnlockProductFromKeyAsync(string key);

        /// <summary>
        /// Resets free trial
        /// </summary>
        ///
        /// <returns>True on success, false otherwise</returns>
        bool TrialReset();

        /// <summary>
        /// Performs an unlock from a control/menu request. Control/menu requests will look the same regardless of whether we
        /// are sigining in with an email or just using the product key, so the console window feedback left the user
        /// guessing what sign in option was used. callserver's contextual sign-out should further help with this confusion.
        /// </summary>
        void UnlockProductRequest(IdentityViewModel pvm);
    }
}
