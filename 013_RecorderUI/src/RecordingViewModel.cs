/*
 * Bindable state for the recording view: the recording area rectangle, the dialog view model and
 * whether shadows are drawn, each set through the base class SetProperty.
 */
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.ViewModel;

namespace RecorderUI
{
	public class RecordingViewModel : ViewModelBase
	{
		private RectangleViewModel _recordingAreaPoints;

		public RectangleViewModel RecordingAreaPoints
		{
			get { return _recordingAreaPoints; }
			set { SetProperty( ref _recordingAreaPoints, value, nameof( RecordingAreaPoints ) ); }
		}

		private RecordingDialogViewModel _dialog;

		public RecordingDialogViewModel Dialog
		{
			get { return _dialog; }
			set { SetProperty( ref _dialog, value, nameof( Dialog ) ); }
		}

		/// <summary>
		/// Defaults to true, so shadows stay on until they are turned off.
		/// </summary>
		private bool _enableShadows = true;

		public bool EnableShadows
		{
			get { return _enableShadows; }
			set { SetProperty( ref _enableShadows, value, nameof( EnableShadows ) ); }
		}
	}
}
