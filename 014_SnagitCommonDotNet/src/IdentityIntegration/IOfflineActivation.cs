namespace SnagitCommonDotNet.IdentityIntegration
{
    using global::IdentityIntegration.UI;

    /// <summary>
    /// Interface for activating and deactivating offline extension products
    /// </summary>
    public interface IOfflineActivation
    {
        /// <summary>
        /// Shows the offline activation dialog.
        /// </summary>
        /// <param name="activationCertificateRequest">The activation certificate request.</param>
        /// <returns> the result of the dialog</returns>
        OfflineActivationDialogResult ShowOfflineActivationDialog(string activationCertificateRequest);

        /// <summary>
        /// Shows the offline deactivation dialog.
        /// </summary>
        /// <returns> if the deactivation was successful or not.</returns>
        bool ShowOfflineDeactivationDialog();
    }
}
