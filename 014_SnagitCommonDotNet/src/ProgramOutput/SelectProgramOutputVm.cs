using System.Collections.ObjectModel;
using System.Linq;
using SnagitCommonDotNet.Outputs;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.ProgramOutput
{
    /// <summary>
    /// The view model for the dialog which allows selection
    /// of programs for output.
    /// </summary>
    internal class SelectProgramOutputVm : ViewModelBase
    {
        private readonly System.Windows.Window  _window;
        private readonly ProgramOutputManager    _manager;
        private DocumentShareType                _shareType;
        private ObservableCollection<ProgramOutputSettings> _programs;
        private ProgramOutputSettings                       _selectedSettings;

        /// <summary>
        /// The constructor taking parameters that can be faked in testing.
        /// </summary>
        /// <param name="window">
        /// The dialog to close.
        /// </param>
        /// <param name="programOutputManager">
        /// The program manager to handle adding and removing programs.
        /// </param>
        public SelectProgramOutputVm(System.Windows.Window window, ProgramOutputManager programOutputManager)
        {
            _window  = window;
            _manager = programOutputManager;
        }

        #region Properties
        /// <summary>
        /// Gets or sets the type of share we are selecting a program for.
        /// </summary>
        public DocumentShareType ShareType
        {
            get => _shareType;
            set => SetProperty(ref _shareType, value);
        }

        /// <summary>
        /// Gets or sets the list of programs to present for
        /// the right share type.
        /// </summary>
        public ObservableCollection<ProgramOutputSettings> Programs
        {
            get => _programs;
            set => SetProperty(ref _programs, value);
        }

        /// <summary>
        /// Gets or sets the selected program.
        /// </summary>
        public ProgramOutputSettings SelectedSettings
        {
            get => _selectedSettings;
            set => SetProperty(ref _selectedSettings, value);
        }
        #endregion

        #region Commands

        /// <summary>
        /// Gets the show manage programs dialog command.
        /// </summary>
        private RelayCommand _showManageProgramsDialog;

        /// <summary>
        /// Gets the show manage programs dialog command.
        /// </summary>
        public RelayCommand ShowManageProgramsDialog
        {
            get
            {
                return _showManageProgramsDialog ?? (_showManageProgramsDialog = new RelayCommand(() =>
                {
                    _manager.ShowManagePrograms();
                    
                    // Snag the selected settings before updating the programs available
                    ProgramOutputSettings oldSelection = SelectedSettings;

                    // Update the lists of programs here so from the parent dialog
                    // due to modal
                    Programs = _manager.GetProgramsForShareType(ShareType);

                    // Select the same program again which may have gotten a name change
                    SelectedSettings = Programs.FirstOrDefault(item => item.IsConsistent(oldSelection)) ?? 
                                       Programs.FirstOrDefault();
                }));
            }
        }
        #endregion
    }
}
