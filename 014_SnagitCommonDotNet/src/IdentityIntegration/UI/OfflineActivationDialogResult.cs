/*
 * An immutable pair returned from the offline activation dialog: whether it closed with a true
 * result, and the certificate text typed in.
 */
using System.Diagnostics.CodeAnalysis;

namespace IdentityIntegration.UI
{
    [ExcludeFromCodeCoverage]
    public class OfflineActivationDialogResult
    {
        public bool DialogResult { get; }
        public string LicenseCertificateFromWeb { get; }

        /// <summary>
        /// Leaves DialogResult false and LicenseCertificateFromWeb null.
        /// </summary>
        public OfflineActivationDialogResult()
        {
        }

        public OfflineActivationDialogResult(bool dialogResult, string licenseCertificateFromWeb)
        {
            DialogResult = dialogResult;
            LicenseCertificateFromWeb = licenseCertificateFromWeb;
        }
    }
}
