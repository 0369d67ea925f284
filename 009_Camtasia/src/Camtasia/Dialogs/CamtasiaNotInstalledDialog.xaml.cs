/*
 * Shown when Camtasia is missing or too old. It fills its message with the required major, minor
 * and build numbers, and it opens the learn-more or try-it link through the shell.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using Camtasia.Properties;

namespace Camtasia.Dialogs
{
    /// <summary>
    /// Interaction logic for CamtasiaNotInstalledDialog.xaml
    /// </summary>
    public partial class CamtasiaNotInstalledDialog : Window
    {
        public CamtasiaNotInstalledDialog(Version minVersion)
        {
            InitializeComponent();
            CamtasiaRequiredTextBlock.Text = string.Format(Properties.Resources.CamtasiaNotInstalledText, minVersion.Major, minVersion.Minor, minVersion.Build);
        }

        private void OnLearnMore(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(Properties.Resources.LearnMoreLink);
        }

        private void OnTryNow(object sender, RoutedEventArgs e)
        {
            Process.Start(Properties.Resources.TryItNowLink);
            // Closing after launching the link ends the modal ShowDialog call made from Output.
            Close();
        }
    }
}
