using System.Windows;
using SnagitCommonDotNet.Outputs;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet
{
    /// <summary>Tells the user that sharing to Screencast needs a signed-in account; closes once the host reports a sign-in.</summary>
    public partial class ScreencastInfoDialog
    {
        public ScreencastInfoDialog()
        {
            InitializeComponent();
        }

        public void SignedInSuccessful()
        {
            Close();
        }

        private void SignInButton_Click(object sender, RoutedEventArgs e)
        {
            DependencyContainer.Resolve<ISignInContextController>().SignInAsync();
        }
    }
}
