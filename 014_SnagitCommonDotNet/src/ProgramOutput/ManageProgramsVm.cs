using System.Collections.ObjectModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.ProgramOutput
{
    /// <summary>Adds, edits and removes entries of the program list it is given.</summary>
    public class ManageProgramsVm : ViewModelBase
    {
        private ProgramOutputSettings _selectedProgram;

        public ManageProgramsVm(ObservableCollection<ProgramOutputSettings> programs)
        {
            Programs = programs;
            AddCommand = new RelayCommand(() =>
            {
                var program = new ProgramOutputSettings { DisplayName = string.Empty, Executable = string.Empty, IsImageOutput = true };
                Programs.Add(program);
                SelectedProgram = program;
            });
            RemoveCommand = new RelayCommand(() => Programs.Remove(SelectedProgram), () => SelectedProgram != null);
        }

        public ObservableCollection<ProgramOutputSettings> Programs { get; }

        public ProgramOutputSettings SelectedProgram
        {
            get => _selectedProgram;
            set => SetProperty(ref _selectedProgram, value);
        }

        public RelayCommand AddCommand { get; }

        public RelayCommand RemoveCommand { get; }
    }
}
