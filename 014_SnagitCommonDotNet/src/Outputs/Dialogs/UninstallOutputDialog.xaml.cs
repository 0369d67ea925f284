/*
 * Asks the user to confirm removing an output and records the choice. Each of the three buttons
 * stores its answer in Result and then closes the window, so the caller reads Result once the
 * dialog has closed.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.Outputs.Dialogs
{
    /// <summary>Interaction logic for UninstallOutputDialog.xaml.</summary>
    public partial class UninstallOutputDialog
    {
        #region Public Fields
        /// <summary>
        /// Converts the Windows system question icon handle to a WPF image; Int32Rect.Empty takes
        /// the whole icon.
        /// </summary>
        public ImageSource QuestionIcon { get; } = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Question.Handle, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
        #endregion Public Fields

        #region Public Constructors
        public UninstallOutputDialog(string outputName)
        {
            InitializeComponent();
            // The resource prompt is a format string with the output name put into its
            // placeholder.
            AreYouSureTextBlock.Text = string.Format(SnagitCommonDotNetRes.Resources.OptionsOutputsUninstallPrompt, outputName);
        }
        #endregion Public Constructors

        #region Public Properties
        /// <summary>
        /// If the window is closed other than through the three buttons, this keeps the enum's
        /// default value.
        /// </summary>
        public UninstallOutputDialogResult Result { get; private set; }
        #endregion Public Properties

        #region Private Methods
        private void OnRemoveAndRestartClicked(object sender, RoutedEventArgs e)
        {
            Result = UninstallOutputDialogResult.UninstallAndRestart;
            Close();
        }

        private void OnRemoveClicked(object sender, RoutedEventArgs e)
        {
            Result = UninstallOutputDialogResult.Uninstall;
            Close();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            Result = UninstallOutputDialogResult.Cancel;
            Close();
        }
        #endregion Private Methods
    }
}
