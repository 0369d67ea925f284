using WPFCommonViewModel.ViewModel;

namespace RecorderUI
{
	public class RecordingDialogViewModel : ViewModelBase
	{
	}
}
