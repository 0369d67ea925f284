/*
 * Code-behind for a progress window shown while an output runs, bound to a sharing-state view
 * model. The constructor fills the title and body from resource templates with the output name,
 * and hides the Cancel button when cancelling isn't allowed. The Cancel and Close buttons both go
 * through Cancel, which runs the caller's cancel action only when cancelling was allowed.
 */
using System;
using System.Windows;

using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.Outputs.Dialogs
{
    /// <summary>Interaction logic for OutputProgressDialog.xaml.</summary>
    public partial class OutputProgressDialog
    {
        #region Private Fields
        private readonly Action _cancelAction;
        private readonly bool _canCancel;
        #endregion Private Fields

        #region Public Constructors
        public OutputProgressDialog(string outputName, bool isDeterminate, bool canCancel, SharingStateViewModel sharingState, Action cancelAction)
        {
            // Set before InitializeComponent so the XAML bindings find the view model when the
            // markup loads.
            SharingState = sharingState;
            InitializeComponent();

            _canCancel = canCancel;
            WindowTitle.Text = string.Format(SnagitCommonDotNetRes.Resources.OutputProgressBarTitle, outputName);
            ProgressBarBody.Text = string.Format(SnagitCommonDotNetRes.Resources.OutputProgressBarBody, outputName);
            _cancelAction = cancelAction;
            CancelButton.Visibility = canCancel ? Visibility.Visible : Visibility.Collapsed;
            // Inverted because the caller passes whether progress is determinate, while the bar
            // takes the opposite flag.
            ProgressBarControl.IsIndeterminate = !isDeterminate;
        }
        #endregion Public Constructors

        #region Public Properties
        public SharingStateViewModel SharingState { get; }
        #endregion Public Properties

        #region Private Methods
        private void OnCancelButtonClicked(object sender, RoutedEventArgs e)
        {
            Cancel();
        }

        private void OnCloseButtonClicked(object sender, RoutedEventArgs e)
        {
            Cancel();

            // Closes the window even when cancelling is not allowed, so it can be dismissed while
            // the work goes on.
            Close();
        }

        private void Cancel()
        {
            if (_canCancel)
            {
                _cancelAction.Invoke();
            }
        }
        #endregion Private Methods
    }
}
