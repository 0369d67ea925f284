/*
 * Code-behind for the upload settings dialog body, which checks the typed file name on every
 * change. An empty name shows the view model's empty-name message in a popup. A name containing
 * any of the view model's invalid characters beeps, lists those characters in the popup, strips
 * them from the text and keeps the caret at the matching spot. A valid name closes the popup. Each
 * time the popup opens, a five-second timer starts and then closes it on the UI thread. A click on
 * the popup also closes it.
 */
using System;
using System.Linq;
using System.Media;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace OutputCommon.UI
{
	internal partial class UploadSettingsDialogContent : PluginDialogContent
	{
		private readonly UploadSettingsVm _viewModel;

		/// <summary>
		/// Set just before the handler rewrites the text itself, so the change event that rewrite
		/// raises is skipped once.
		/// </summary>
		private bool _ignoreNextChange;
		private Timer _popupTimer;

		public UploadSettingsDialogContent(UploadSettingsVm viewModel)
		{
			DataContext = _viewModel = viewModel;
			InitializeComponent();
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			if (_viewModel.ShowFileNamePrompt)
			{
				PromptedFileNameTextBox.Focus();
				PromptedFileNameTextBox.SelectAll();
			}
		}

		private void PromptedFileNameTextBoxTextChanged(object sender, TextChangedEventArgs e)
		{
			if (_ignoreNextChange)
			{
				_ignoreNextChange = false;

				return;
			}

			if (FileNameErrorPopup == null)
			{
				return;
			}

			var fileName = PromptedFileNameTextBox.Text;

			if (string.IsNullOrEmpty(fileName))
			{
				FileNameErrorPopupMessage.Text = _viewModel.EmptyFileNameLabel;

				if (!FileNameErrorPopup.IsOpen)
				{
					FileNameErrorPopup.IsOpen = true;
				}
			}
			else if (fileName.IndexOfAny(_viewModel.InvalidCharacters) != -1)
			{
				SystemSounds.Beep.Play();

				var invalidCharactersString = _viewModel.InvalidCharacters.Aggregate(_viewModel.InvalidCharactersLabel, (current, invalidChar) => current + " " + invalidChar);

				FileNameErrorPopupMessage.Text = invalidCharactersString;

				if (!FileNameErrorPopup.IsOpen)
				{
					FileNameErrorPopup.IsOpen = true;
				}

				while (fileName.IndexOfAny(_viewModel.InvalidCharacters) != -1)
				{
					fileName = fileName.Remove(fileName.IndexOfAny(_viewModel.InvalidCharacters), 1);
				}

				// The caret moves back by the number of invalid characters before it. For example,
				// with '*' invalid, "ab*c" and the caret at 3 becomes "abc" with the caret at 2.
				var caretIndex = PromptedFileNameTextBox.CaretIndex - PromptedFileNameTextBox.Text.Take(PromptedFileNameTextBox.CaretIndex).Count(c => _viewModel.InvalidCharacters.Contains(c));

				_ignoreNextChange = true;

				PromptedFileNameTextBox.Text = fileName;
				PromptedFileNameTextBox.CaretIndex = Math.Min(caretIndex, PromptedFileNameTextBox.Text.Length);
			}
			else
			{
				FileNameErrorPopup.IsOpen = false;
			}
		}

		private void FileNameErrorPopupOnOpened(object sender, EventArgs e)
		{
			_popupTimer = new Timer(5000);
			_popupTimer.Elapsed += FileNameErrorPopupTimeout;
			_popupTimer.Start();
		}

		private void FileNameErrorPopupTimeout(object sender, ElapsedEventArgs e)
		{
			Dispatcher.Invoke(() => FileNameErrorPopup.IsOpen = false);

			_popupTimer.Stop();
		}

		private void FileNameErrorPopupOnClosed(object sender, EventArgs e)
		{
			_popupTimer.Stop();
		}

		private void FileNameErrorPopupOnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			FileNameErrorPopup.IsOpen = false;
		}
	}
}
