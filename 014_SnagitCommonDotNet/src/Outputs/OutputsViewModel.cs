/*
 * Holds the observable list of outputs that OutputManager fills, along with the editing flag and
 * the update-check command it sets at construction.
 */
using System.Collections.ObjectModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs
{
	public class OutputsViewModel : ViewModelBase
	{
		public ObservableCollection<OutputViewModel> Outputs { get; } = new ObservableCollection<OutputViewModel>();
		/// <summary>
		/// Raises a change for the whole Outputs property, which lets bindings refresh after bulk
		/// changes such as a re-sort.
		/// </summary>
		public void NotifyOutputsUpdated() => OnPropertyChanged(nameof(Outputs));
		public bool CanEditOutputs { get; set; }
		public RelayCommand CheckForOutputUpdates { get; set; }
	}
}
