/*
 * Shows the dialog that follows installing or updating an output, bound to the output it was
 * given. The constructor picks one of two layouts: with a restart prompt it shows the update texts
 * and a Restart Now button, otherwise a plain installed title and a lone OK button. The icon comes
 * from the IGalsaNex service and is looked up again each time the property is read.
 */
using System.Windows;
using System.Windows.Media.Imaging;

using SnagitCommonDotNet.Outputs.Utilities;

using SnagitCommonDotNetRes;

using static ObsaDex.DependencyInjection.Dependency;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace SnagitCommonDotNet.Outputs.Dialogs
{
    /// <summary>Interaction logic for OutputInstalledDialog.xaml</summary>
    public partial class OutputInstalledDialog
    {
        #region Public Constructors
        public OutputInstalledDialog(ObsaDexOutput output, bool promptForRestart)
        {
            // Set before InitializeComponent so the XAML bindings already find the output when the
            // markup loads.
            DataContext = output;
            InitializeComponent();
            if (promptForRestart)
            {
                WindowTitle.Text = SnagitCommonDotNetRes.Resources.OutputUpdateWindowTitle;
                WindowDescription.Text = SnagitCommonDotNetRes.Resources.OutputUpdateWindowDescription;
                RestartNowButton.Visibility = Visibility.Visible;

                RestartLaterOkButton.Content = SnagitCommonDotNetRes.Resources.OutputUpdateRestartLater;
                RestartNowButton.IsDefault = true;
                // Enter runs Restart Now, while Escape runs the restart-later button.
                RestartLaterOkButton.IsCancel = true;
            }
            else
            {
                WindowTitle.Text = SnagitCommonDotNetRes.Resources.OutputInstalledWindowTitle;
                RestartNowButton.Visibility = Visibility.Collapsed;

                RestartLaterOkButton.Content = SnagitCommonDotNetRes.Resources.Ok;
                // Being both default and cancel, the one OK button answers Enter and Escape alike.
                RestartLaterOkButton.IsDefault = true;
                RestartLaterOkButton.IsCancel = true;
            }
        }
        #endregion Public Constructors

        #region Public Properties
        public BitmapSource OutputIcon => DependencyContainer.Resolve<IGalsaNex>().GetIconForOutput((ObsaDexOutput)DataContext);
        #endregion Public Properties
    }
}
