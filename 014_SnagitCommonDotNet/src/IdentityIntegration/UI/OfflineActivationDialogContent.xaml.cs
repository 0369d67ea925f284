/*
 * Builds the offline activation dialog. It wires a save-as command that writes text files through
 * a save dialog, an activation view model seeded with the certificate request, and message boxes
 * for save errors and cancel confirmation. ShowDialog hosts this content in a modal ReusableDialog
 * owned by a native window handle. It returns the dialog outcome together with whatever license
 * certificate the user entered in the view model.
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
    public partial class OfflineActivationDialogContent : ReusableDialogContent
    {
        private readonly OfflineActivationViewModel _viewModel;
        private readonly IMessageBoxFactory _messageBoxFactory;
        
        public OfflineActivationDialogContent(string activationCertificateRequest, IMessageBoxFactory messageBoxFactory)
        {
            InitializeComponent();

            _messageBoxFactory = messageBoxFactory;
            // File.WriteAllText is the write delegate, so any exception it throws is caught by the
            // command and routed to ShowSaveError.
            SaveAsCommand saveAsCommand =
                new SaveAsCommand(new SaveFileDialogWrapper(), File.WriteAllText, ShowSaveError);

            _viewModel = new OfflineActivationViewModel(saveAsCommand, ShowConfirmationDialog)
                {ActivationCertificateRequest = activationCertificateRequest};
            
            DataContext = _viewModel;
        }

        private void ShowSaveError()
        {
            _messageBoxFactory.ShowMessageBox(MessageBoxType.LicenseSaveAsError, false);
        }

        private bool ShowConfirmationDialog()
        {
            // Returns true when the user picks Cancel, which the view model reads as "stay open"
            // and so skips closing.
            return _messageBoxFactory.ShowMessageBox(MessageBoxType.LicenseOfflineActivationCancelConfirmation, false).MessageBoxResponse ==
                   MessageBoxResponse.Cancel;
        }

        public OfflineActivationDialogResult ShowDialog(IntPtr owner)
        {
            var dialog = new ReusableDialog(this) {WindowStartupLocation = WindowStartupLocation.CenterOwner};
            // Setting the native owner handle lets CenterOwner position the dialog over a non-WPF
            // window; the helper itself need not be kept.
            new WindowInteropHelper(dialog) { Owner = owner };

            // A null dialog result becomes false.
            return new OfflineActivationDialogResult(dialog.ShowDialog().GetValueOrDefault(), _viewModel.LicenseCertificateFromWeb);
        }
    }
}
