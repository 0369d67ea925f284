/*
 * Hosts the survey view model in a window that can be closed unconditionally: CloseForced sets a
 * flag, raises ClosingForced and then closes.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace SnagitCommonDotNet.Survey
{
    /// <summary>
    /// Interaction logic for SurveyWindow.xaml
    /// </summary>
    public partial class SurveyWindow : Window
    {
        private bool ForceClose { get; set; }
        public event EventHandler ClosingForced;

        public SurveyWindow(SurveyWindowVm viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            Closing += WindowOnClosing;
        }

        public void CloseForced()
        {
            ForceClose = true;
            ClosingForced?.Invoke(this, EventArgs.Empty);
            Close();
        }

        private void WindowOnClosing(object sender, CancelEventArgs e)
        {
            // When the close is forced, this clears any cancel set by a Closing handler that ran
            // earlier; otherwise e.Cancel is left as is.
            if (ForceClose)
            {
                e.Cancel = false;
            }
        }
    }
}
