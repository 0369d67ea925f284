/*
 * State behind the options dialog. ShowOptions fills both settings from preferences, assigns the
 * folder-picker command, and copies the settings back when the dialog is accepted.
 */
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace Camtasia.Dialogs
{
    internal class OptionsViewModel : ViewModelBase
    {
        private bool _promptToSave;
        private string _defaultAutosaveLocation;

        private ICommand _selectDefaultAutosaveLocationCommand;

        public bool PromptToSave
        {
            get => _promptToSave;
            set => SetProperty(ref _promptToSave, value);
        }

        public string DefaultAutosaveLocation
        {
            get => _defaultAutosaveLocation;
            set => SetProperty(ref _defaultAutosaveLocation, value);
        }

        /// <summary>
        /// Settable so that ShowOptions can attach the command after creating the view model.
        /// </summary>
        public ICommand SelectDefaultAutosaveLocationCommand
        {
            get => _selectDefaultAutosaveLocationCommand;
            set => SetProperty(ref _selectDefaultAutosaveLocationCommand, value);
        }
    }
}
