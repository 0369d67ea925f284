/*
 * Holds the bindable state of the recording HUD: the mute flags for the microphone, system audio
 * and webcam, whether their toggles are usable, their on and off tooltips, two audio levels, the
 * elapsed and maximum video durations, and the commands the HUD buttons invoke. It has no
 * behaviour of its own. Its owner assigns every command and pushes every value through the
 * setters, and each setter passes its backing field and property name to the base class
 * SetProperty. Nothing here links one property to another, so for example setting Paused changes
 * no command and IsDurationLimited does not alter MaxVideoDuration.
 */
using System;
using System.Windows.Input;
using CommonManagedRes;

namespace RecorderUI
{
	public class RecordingHudViewModel : WPFCommonViewModel.ViewModel.ViewModelBase
	{
		/// <summary>
		/// Starts true, so the microphone toggle is usable by default, while both webcam toggle
		/// flags start false and stay false until the owner sets them.
		/// </summary>
		private bool _enableMicrophoneToggle = true;

		private bool _muteMicrophone;

		public bool MuteMicrophone
		{
			get { return _muteMicrophone; }
			set { SetProperty( ref _muteMicrophone, value, nameof( MuteMicrophone ) ); }
		}

		public bool EnableMicrophoneToggle
		{
			get { return _enableMicrophoneToggle; }
			set { SetProperty( ref _enableMicrophoneToggle, value, nameof( EnableMicrophoneToggle ) ); }
		}

		/// <summary>
		/// Stays null until the owner assigns it, and the same holds for every command property in
		/// this class.
		/// </summary>
		private ICommand _toggleMicrophoneCommand;

		public ICommand ToggleMicrophoneCommand
		{
			get { return _toggleMicrophoneCommand; }
			set { SetProperty( ref _toggleMicrophoneCommand, value, nameof( ToggleMicrophoneCommand ) ); }
		}

		private bool _paused;

		public bool Paused
		{
			get { return _paused; }
			set { SetProperty( ref _paused, value, nameof( Paused ) ); }
		}

		/// <summary>
		/// Starts at zero and changes only when the owner assigns a new elapsed time, because the
		/// class never advances it itself.
		/// </summary>
		private TimeSpan _videoDuration = TimeSpan.Zero;

		public TimeSpan VideoDuration
		{
			get { return _videoDuration; }
			set { SetProperty( ref _videoDuration, value, nameof( VideoDuration ) ); }
		}

		private ICommand _finishRecordingCommand;

		public ICommand FinishRecordingCommand
		{
			get { return _finishRecordingCommand; }
			set { SetProperty( ref _finishRecordingCommand, value, nameof( FinishRecordingCommand ) ); }
		}

		private ICommand _cancelRecordingCommand;

		public ICommand CancelRecordingCommand
		{
			get { return _cancelRecordingCommand; }
			set { SetProperty( ref _cancelRecordingCommand, value, nameof( CancelRecordingCommand ) ); }
		}

		private ICommand _restartRecordingCommand;

		public ICommand RestartRecordingCommand
		{
			get { return _restartRecordingCommand; }
			set { SetProperty( ref _restartRecordingCommand, value, nameof( RestartRecordingCommand ) ); }
		}

		private ICommand _pauseCommand;

		public ICommand PauseCommand
		{
			get { return _pauseCommand; }
			set { SetProperty( ref _pauseCommand, value, nameof( PauseCommand ) ); }
		}

		private bool _showWebcamToggle;

		public bool ShowWebcamToggle
		{
			get { return _showWebcamToggle; }
			set { SetProperty( ref _showWebcamToggle, value, nameof( ShowWebcamToggle ) ); }
		}

		private bool _enableWebcamToggle;

		public bool EnableWebcamToggle
		{
			get { return _enableWebcamToggle; }
			set { SetProperty( ref _enableWebcamToggle, value, nameof( EnableWebcamToggle ) ); }
		}

		private bool _recordWebcam;

		public bool RecordWebcam
		{
			get { return _recordWebcam; }
			set { SetProperty( ref _recordWebcam, value, nameof( RecordWebcam ) ); }
		}

		private ICommand _toggleWebcamCommand;

		public ICommand ToggleWebcamCommand
		{
			get { return _toggleWebcamCommand; }
			set { SetProperty( ref _toggleWebcamCommand, value, nameof( ToggleWebcamCommand ) ); }
		}

		/// <summary>
		/// The microphone and webcam tooltips start with text from the CommonManagedRes.RecorderUI
		/// resources and can be replaced through their setters.
		/// </summary>
		private string _micOffToolTip = CommonManagedRes.RecorderUI.MicrophoneOff;

		public string MicOffToolTip
		{
			get { return _micOffToolTip; }
			set { SetProperty( ref _micOffToolTip, value, nameof( MicOffToolTip ) ); }
		}

		private string _micOnToolTip = CommonManagedRes.RecorderUI.MicrophoneOn;

		public string MicOnToolTip
		{
			get { return _micOnToolTip; }
			set { SetProperty( ref _micOnToolTip, value, nameof( MicOnToolTip ) ); }
		}

		private string _webcamOffToolTip = CommonManagedRes.RecorderUI.WebcamOff;

		public string WebcamOffToolTip
		{
			get { return _webcamOffToolTip; }
			set { SetProperty( ref _webcamOffToolTip, value, nameof( WebcamOffToolTip ) ); }
		}

		private string _webcamOnToolTip = CommonManagedRes.RecorderUI.WebcamOn;

		public string WebcamOnToolTip
		{
			get { return _webcamOnToolTip; }
			set { SetProperty( ref _webcamOnToolTip, value, nameof( WebcamOnToolTip ) ); }
		}

		/// <summary>
		/// Unlike the microphone and webcam tooltips, both system audio tooltips have no initial
		/// value and stay null until assigned.
		/// </summary>
		private string _systemAudioOffToolTip;

		public string SystemAudioOffToolTip
		{
			get { return _systemAudioOffToolTip; }
			set { SetProperty( ref _systemAudioOffToolTip, value, nameof( SystemAudioOffToolTip ) ); }
		}

		private string _systemAudioOnToolTip;

		public string SystemAudioOnToolTip
		{
			get { return _systemAudioOnToolTip; }
			set { SetProperty( ref _systemAudioOnToolTip, value, nameof( SystemAudioOnToolTip ) ); }
		}

		private ICommand _toggleSystemAudioCommand;

		public ICommand ToggleSystemAudioCommand
		{
			get { return _toggleSystemAudioCommand; }
			set { SetProperty( ref _toggleSystemAudioCommand, value, nameof( ToggleSystemAudioCommand ) ); }
		}

		private bool _muteSystemAudio;

		public bool MuteSystemAudio
		{
			get { return _muteSystemAudio; }
			set { SetProperty( ref _muteSystemAudio, value, nameof( MuteSystemAudio ) ); }
		}

		/// <summary>
		/// Both level properties are plain integers with no clamping or range check, so any value
		/// the owner supplies, negative ones included, reaches the bindings unchanged.
		/// </summary>
		private int _volumeLevel;

		public int VolumeLevel
		{
			get { return _volumeLevel; }
			set { SetProperty( ref _volumeLevel, value, nameof( VolumeLevel ) ); }
		}

		private int _systemAudioLevel;

		public int SystemAudioLevel
		{
			get { return _systemAudioLevel; }
			set { SetProperty( ref _systemAudioLevel, value, nameof( SystemAudioLevel ) ); }
		}

		private bool _isDurationLimited;

		public bool IsDurationLimited
		{
			get { return _isDurationLimited; }
			set { SetProperty( ref _isDurationLimited, value, nameof( IsDurationLimited ) ); }
		}

		/// <summary>
		/// Defaults to zero and is set independently of IsDurationLimited, so a view reading both
		/// must cope with a limit flag that is true while this is still zero.
		/// </summary>
		private TimeSpan _maxVideoDuration = TimeSpan.Zero;

		public TimeSpan MaxVideoDuration
		{
			get { return _maxVideoDuration; }
			set { SetProperty( ref _maxVideoDuration, value, nameof( MaxVideoDuration ) ); }
		}
	}
}
