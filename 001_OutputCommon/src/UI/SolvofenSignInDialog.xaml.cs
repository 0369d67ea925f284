/*
 * Modal sign-in window whose texts and logo come from constructor arguments and which drives a
 * sign-in context. The sign-in button forces reauthorization when the user is already signed in
 * and otherwise launches sign-in. The context's signed-in event sets DialogResult to true, which
 * closes a window shown with ShowDialog. The handler is detached when the window is closing.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace OutputCommon.UI
{
	/// <summary>
	/// Interaction logic for SolvofenSignInDialog.xaml
	/// </summary>
	internal sealed partial class SolvofenSignInDialog
	{
		private readonly ISignInContext<OAuthAuthenticationInfo> _signInContext;

		public SolvofenSignInDialog(ISignInContext<OAuthAuthenticationInfo> signInContext, string windowTitle, string headerText, string bodyText, string signInButtonText, string cancelButtonText, Uri logoUri)
		{
			// Checked before InitializeComponent, so a null context fails before any UI is built.
			_signInContext = signInContext ?? throw new ArgumentException("signInContext is null");
			InitializeComponent();
			TitleTextBlock.Text = windowTitle;
			HeaderTextBlock.Text = headerText;
			BodyTextBlock.Text = bodyText;
			SignInButton.Content = signInButtonText;
			CloseButton.Content = cancelButtonText;
			Logo.Source = new BitmapImage(logoUri);
			_signInContext.UserSignedIn += OnUserSignedIn;
		}

		private void SignInClicked(object sender, RoutedEventArgs e)
		{
			if (_signInContext.IsSignedIn())
			{
				_signInContext.ForceReauthorization();
			}
			else
			{
				_signInContext.LaunchSignIn();
			}
		}

		private void OnUserSignedIn(object sender, EventArgs e) => DialogResult = true;

		private void OnClosing(object sender, CancelEventArgs e) => _signInContext.UserSignedIn -= OnUserSignedIn;
	}
}
