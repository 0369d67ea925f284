/*
 * Backs the offline deactivation dialog. Its generate command asks for confirmation and only then
 * pulls a certificate from the injected provider, storing it in DeactivationCertificateRequest.
 * HasGeneratedCertificate is derived from that text and is what the hosting dialog reports. Only
 * the primary button is shown; the save command is injected for saving the generated text.
 */
using System;
using System.Windows.Input;
using SnagitCommonDotNetRes;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;

namespace IdentityIntegration.ViewModels
{
    public class OfflineDeactivationViewModel : ReusableDialogViewModel
    {
        private Func<string> _deactivationCertificateProvider;
        private Func<bool> _confirmDeactivation;
        private string _deactivationCertificateRequest;

        public string DeactivationCertificateRequest
        {
            get => _deactivationCertificateRequest;
            set
            {
                SetProperty(ref _deactivationCertificateRequest, value);
                // HasGeneratedCertificate has no backing field, so its change must be raised here
                // for bindings to refresh.
                OnPropertyChanged(nameof(HasGeneratedCertificate));
            }
        }

        public ICommand GenerateDeactivationCertificateCommand { get; }
        public bool HasGeneratedCertificate => !string.IsNullOrEmpty(DeactivationCertificateRequest);
        public ICommand SaveAsCommand { get; }

        public string DeactivationUrl { get; }

        public OfflineDeactivationViewModel(ICommand saveAsCommand, Func<string> deactivationCertificateProvider, Func<bool> confirmDeactivation)
        {
            SaveAsCommand = saveAsCommand ?? throw new ArgumentNullException(nameof(saveAsCommand));
            _deactivationCertificateProvider = deactivationCertificateProvider ?? throw new ArgumentNullException(nameof(deactivationCertificateProvider));
            _confirmDeactivation = confirmDeactivation ?? throw new ArgumentNullException(nameof(confirmDeactivation));
            DeactivationUrl = Resources.IDS_Licensing_OfflineDeactivation_Url;

            ShowCheckbox = false;
            // Only the primary button remains visible.
            ShowSecondaryActionButton = false;
            ShowThirdActionButton = false;
            
            GenerateDeactivationCertificateCommand = new RelayCommand(OnDeactivationCertificateRequest);
        }
        
        private void OnDeactivationCertificateRequest()
        {
            // If the user declines, any earlier certificate is kept; a provider returning null or
            // empty leaves HasGeneratedCertificate false.
            if (_confirmDeactivation())
            {
                DeactivationCertificateRequest = _deactivationCertificateProvider();
            }
        }
    }
}
