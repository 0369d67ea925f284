/*
 * Builds the offline deactivation dialog around a view model that generates a deactivation
 * certificate on request. The certificate provider is not called here; the view model calls it
 * only after the user confirms through the Yes/No message box. Saving goes through a save-as
 * command that writes with File.WriteAllText and shows an error box on failure. ShowDialog runs
 * the window modally over a native owner and reports success by whether a certificate was
 * produced.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using IdentityIntegration.ViewModels;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Wrappers;

namespace IdentityIntegration.UI
{
    public partial class OfflineDeactivationDialogContent : ReusableDialogContent
    {
        private readonly OfflineDeactivationViewModel _viewModel;
        private readonly IMessageBoxFactory _messageBoxFactory;

        public OfflineDeactivationDialogContent(
            Func<string> deactivationCertificateProvider,
            IMessageBoxFactory messageBoxFactory)
        {
            InitializeComponent();
            
            _messageBoxFactory = messageBoxFactory;
            
            SaveAsCommand saveAsCommand =
                new SaveAsCommand(new SaveFileDialogWrapper(), File.WriteAllText, ShowSaveError);

            _viewModel = new OfflineDeactivationViewModel(
                saveAsCommand,
                deactivationCertificateProvider,
                ShowConfirmationDialog);

            DataContext = _viewModel;
        }
        
        private void ShowSaveError()
        {
            _messageBoxFactory.ShowMessageBox(MessageBoxType.LicenseSaveAsError, false);
        }

        private bool ShowConfirmationDialog()
        {
            // Only a Yes answer lets the view model call the certificate provider.
            return _messageBoxFactory.ShowMessageBox(MessageBoxType.LicenseDeactivationConfirmation, false).MessageBoxResponse == MessageBoxResponse.Yes;
        }

        public bool ShowDialog(IntPtr owner)
        {
            var dialog = new ReusableDialog(this) {WindowStartupLocation = WindowStartupLocation.CenterOwner};
            new WindowInteropHelper(dialog) { Owner = owner };

            // The window's own dialog result is discarded.
            dialog.ShowDialog();

            // True only if a non-empty certificate was generated, however the window was closed.
            return _viewModel.HasGeneratedCertificate;
        }
    }
}
