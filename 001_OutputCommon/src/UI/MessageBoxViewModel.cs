/*
 * Builds the view model behind a plugin message box. The title, header, message and icon kind are
 * stored as given. Each non-empty button text adds a button whose command asks the hosting dialog
 * to close with that button's result. Buttons are added in first, second, third order, and only
 * the first is primary. A non-empty link turns on the hyperlink and adds a command that passes the
 * link to Process.Start.
 */
using System.Diagnostics;
using System.Windows;
using WPFCommonViewModel.Command;

namespace OutputCommon.UI
{
	internal sealed class MessageBoxViewModel : PluginDialogViewModel
	{
		/// <summary>
		/// Narrower side margins than the base dialog's default of 40.
		/// </summary>
		public override Thickness ContentMargin { get; } = new Thickness(10, 0, 10, 0);

		public MessageBoxViewModel(string title, string header, string message, DataTypes.MessageBoxImageEnum messageImage, string primaryButtonText, string secondaryButtonText = null, string thirdButtonText = null,
			string hyperlinkUrl = null)
		{
			WindowTitle = title;
			Header = header;
			Message = message;
			ImageSource = messageImage;

			if (!string.IsNullOrEmpty(primaryButtonText))
			{
				Buttons.Add(new PluginButtonViewModel(primaryButtonText, true,
					new RelayCommand(() => RequestCloseDialog(PluginDialogResult.FirstButtonPressed))));
			}

			if (!string.IsNullOrEmpty(secondaryButtonText))
			{
				Buttons.Add(new PluginButtonViewModel(secondaryButtonText, false,
					new RelayCommand(() => RequestCloseDialog(PluginDialogResult.SecondButtonPressed))));
			}

			if (!string.IsNullOrEmpty(thirdButtonText))
			{
				Buttons.Add(new PluginButtonViewModel(thirdButtonText, false,
					new RelayCommand(() => RequestCloseDialog(PluginDialogResult.ThirdButtonPressed))));
			}

			if (!string.IsNullOrEmpty(hyperlinkUrl))
			{
				ShowHyperlink = true;
				HyperlinkUrl = hyperlinkUrl;
				LaunchHyperlinkCommand = new RelayCommand(() => { Process.Start(HyperlinkUrl); });
			}
		}

		public DataTypes.MessageBoxImageEnum ImageSource { get; }

		public string Header { get; }

		public string Message { get; }

		public bool ShowHyperlink { get; }

		public string HyperlinkUrl { get; }

		public RelayCommand LaunchHyperlinkCommand { get; }
	}
}
