/*
 * Backs the offline activation dialog: it exposes the request text for the user to save, a URL
 * taken from resources, and a field for the license certificate pasted back from the web. The
 * Register button becomes available only once that certificate is non-empty. The Exit button first
 * asks the injected confirmation, and closes only when the user does not cancel.
 */
using System;
using System.Windows.Input;
using SnagitCommonDotNetRes;
using WPFCommonFiles.ViewModel;

namespace IdentityIntegration.ViewModels
{
    public class OfflineActivationViewModel : ReusableDialogViewModel
    {
        private readonly Func<bool> _confirmCancellation;
        private string _activationCertificateRequest;
        private string _licenseCertificateFromWeb;

        public string ActivationCertificateRequest
        {
            get => _activationCertificateRequest;
            set => SetProperty(ref _activationCertificateRequest, value);
        }

        public string ActivationUrl { get; }

        public string LicenseCertificateFromWeb
        {
            get => _licenseCertificateFromWeb;
            set => SetProperty(ref _licenseCertificateFromWeb, value);
        }

        public ICommand SaveAsCommand { get; }

        public OfflineActivationViewModel(ICommand saveAsCommand, Func<bool> confirmCancellation)
        {
            SaveAsCommand = saveAsCommand ?? throw new ArgumentNullException(nameof(saveAsCommand));

            ActivationUrl = Resources.IDS_Licensing_OfflineActivation_Url;
            _confirmCancellation = confirmCancellation ?? throw new ArgumentNullException(nameof(confirmCancellation));

            // Hiding the window close button leaves the dialog buttons, and thus the exit
            // confirmation, as the way out.
            ShowCheckbox = false;
            ShowThirdActionButton = false;
            ShowWindowCloseButton = false;
            PrimaryButtonText = Resources.IDS_License_Register;
            SecondaryButtonText = Resources.IDS_License_Exit;
        }

        protected override bool PrimaryButtonCanClick()
        {
            // Null or empty certificate text, for example before anything is pasted, keeps
            // Register unavailable.
            return !string.IsNullOrEmpty(LicenseCertificateFromWeb);
        }

        protected override void SecondaryButtonHandler()
        {
            // The callback returns true when the user chose to cancel the exit, so the base close
            // runs only on a false answer.
            if (!_confirmCancellation())
            {
                base.SecondaryButtonHandler();
            }
        }
    }
}
