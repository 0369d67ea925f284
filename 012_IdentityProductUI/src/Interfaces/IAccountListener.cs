namespace Identity.Product.UI.Interfaces
{
    /// <summary>
    /// Interface for listening to online account state change events
    /// </summary>
    public interface IAccountListener
    {
        /// <summary>
        /// Notifies when a user has been authenticated
        /// </summary>
        void OnSignInAuthenticated();

        /// <summary>
        /// Notifies when we are signed in.
        /// </summary>
        void OnSignedIn();

        /// <summary>
        /// Notifies when we are signed out. Would be called when user manually does so,
        /// or when an AccessDenied response is returned by the CallServer.
        /// </summary>
        void OnSignedOut();

        /// <summary>
        /// Notifies when a user cancels the sign in dialog
        /// </summary>
        void OnSignInCanceled();

        /// <summary>
        /// Notifies when there is an error on sign in
        /// </summary>
        /// <param name="message">A helpful message about the error</param>
        void OnSignInError(string message);

        /// <summary>
        /// Notifies when a user refuses to sign in on a mandatory dialog
        /// </summary>
        void OnSignInRefused();

        /// <summary>
        /// Notifies when new surveys are received.
        /// </summary>
        void OnSurveysReceived();

        /// <summary>
        /// Notifies when authorization is denied because of scope mismatch
        /// </summary>
        /// <param name="clientMismatch">true if this client's scope doesn't match the scope on the server</param>
        /// <param name="cachedMismatch">true if the cached token's scope doesn't match this client's scope, which means we should try to revalidate immediately</param>
        void OnScopeMismatch(bool clientMismatch, bool cachedMismatch);
    }
}
