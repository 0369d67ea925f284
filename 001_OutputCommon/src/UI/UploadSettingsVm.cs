/*
 * Abstract base view model for upload settings dialogs. It reads its labels from the given
 * resource manager and exposes file name, folder, loading and prompt flags as change-notifying
 * properties. It adds an OK button bound to the subclass's OkCommand and a Cancel button bound to
 * CancelCommand. A subclass allows folder changes by returning a non-null SelectFolderCommand, and
 * sets ShowFileNamePrompt and InvalidCharacters for the dialog body's file name checks.
 */
using System;
using System.Resources;
using System.Windows;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace OutputCommon.UI
{
	internal abstract class UploadSettingsVm : PluginDialogViewModel
	{
		private string _fileName;
		private string _folderName;
		private bool _doneLoadingFolders;
		private bool _promptForSettings;

		public string FileName
		{
			get => _fileName;
			set => SetProperty(ref _fileName, value);
		}

		public string FolderName
		{
			get => _folderName;
			set => SetProperty(ref _folderName, value);
		}

		public bool DoneLoadingFolders
		{
			get => _doneLoadingFolders;
			set => SetProperty(ref _doneLoadingFolders, value);
		}

		public bool PromptForSettings
		{
			get => _promptForSettings;
			set => SetProperty(ref _promptForSettings, value);
		}

		/// <summary>
		/// Empty by default, so no character is rejected until a subclass supplies a list.
		/// </summary>
		public char[] InvalidCharacters { get; protected set; } = Array.Empty<char>();

		public override Thickness ContentMargin { get; } = new Thickness(16);

		protected UploadSettingsVm(ResourceManager commonResourceManager, string firstButtonText)
		{
			FileNameLabel = commonResourceManager.GetString("UploadSettingsFileNameLabel");
			EmptyFileNameLabel = commonResourceManager.GetString("UploadSettingsEmptyFileName");
			FolderLabel = commonResourceManager.GetString("UploadSettingsFolderLabel");
			InvalidCharactersLabel = commonResourceManager.GetString("UploadSettingsInvalidCharacters");
			SelectFolderButtonText = commonResourceManager.GetString("ButtonTextSelectFolder");
			// AllowChangingFolder reads the virtual SelectFolderCommand during base construction.
			// The override therefore runs before the subclass constructor body and must not depend
			// on state that body sets.
			PromptMeCheckboxText = AllowChangingFolder ?
				commonResourceManager.GetString("UploadSettingsPromptMeCheckboxText") :
				commonResourceManager.GetString("UploadSettingsPromptMeNoFolderCheckboxText");

			// The abstract OkCommand and CancelCommand are likewise read here, before the subclass
			// constructor body runs.
			Buttons.Add(new PluginButtonViewModel(firstButtonText, true, OkCommand));
			Buttons.Add(new PluginButtonViewModel(commonResourceManager.GetString("ButtonTextCancel"), false, CancelCommand));
		}

		public bool ShowFileNamePrompt { get; protected set; }

		public string FileNameLabel { get; }

		public string EmptyFileNameLabel { get; }

		public string FolderLabel { get; }

		public string InvalidCharactersLabel { get; }

		public string SelectFolderButtonText { get; }

		public string PromptMeCheckboxText { get; }

		public bool AllowChangingFolder => SelectFolderCommand != null;

		public virtual RelayCommand SelectFolderCommand => null;

		protected abstract RelayCommand OkCommand { get; }

		protected abstract RelayCommand CancelCommand { get; }
	}
}
