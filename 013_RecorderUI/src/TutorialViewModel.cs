/*
 * Bindable state for a tutorial video. It builds the video's culture-specific relative path from a
 * file name stem, and it exposes the recording area plus the commands for media opened, media
 * ended, media failed and tutorial close, all of which the owner assigns.
 */
using System.Threading;
using System.Windows.Input;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.ViewModel;

namespace RecorderUI
{
	public class TutorialViewModel : ViewModelBase
	{
		private readonly string _tutorialFileNameStem;
		
		/// <summary>
		/// Leaves the stem null, which string concatenation treats as empty, so the path becomes
		/// just the culture folder followed by .mp4.
		/// </summary>
		public TutorialViewModel() { }

		public TutorialViewModel( string tutorialFileNameStem )
		{
			_tutorialFileNameStem = tutorialFileNameStem;
		}

		/// <summary>
		/// Recomputed on every read from the current thread's UI culture, so with de-DE and the
		/// stem intro it returns de-DE\intro.mp4, a path with no root.
		/// </summary>
		public string GetTutorialVideoFilePath
		{
			get
			{				
				// MUST look like...   ::...[multiple_parent_dirs]\en-US\recording_tutorial.mp4
				return Thread.CurrentThread.CurrentUICulture.Name + @"\" + _tutorialFileNameStem + ".mp4";
			}
		}
		private RectangleViewModel _recordingAreaPoints;

		public RectangleViewModel RecordingAreaPoints
		{
			get { return _recordingAreaPoints; }
			set { SetProperty( ref _recordingAreaPoints, value, nameof( RecordingAreaPoints ) ); }
		}

		private ICommand _mediaOpenedCommand;

		public ICommand MediaOpenedCommand
		{
			get { return _mediaOpenedCommand; }
			set { SetProperty( ref _mediaOpenedCommand, value, nameof( MediaOpenedCommand ) ); }
		}

		private ICommand _mediaEndedCommand;

		public ICommand MediaEndedCommand
		{
			get { return _mediaEndedCommand; }
			set { SetProperty( ref _mediaEndedCommand, value, nameof( MediaEndedCommand ) ); }
		}

		private ICommand _mediaFailedCommand;

		public ICommand MediaFailedCommand
		{
			get { return _mediaFailedCommand; }
			set { SetProperty( ref _mediaFailedCommand, value, nameof( MediaFailedCommand ) ); }
		}

		private ICommand _tutorialCloseCommand;

		public ICommand TutorialCloseCommand
		{
			get { return _tutorialCloseCommand; }
			set { SetProperty( ref _tutorialCloseCommand, value, nameof( TutorialCloseCommand ) ); }
		}
	}
}
