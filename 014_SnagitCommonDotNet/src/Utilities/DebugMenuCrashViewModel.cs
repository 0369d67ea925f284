/*
 * Exposes debug-menu commands that deliberately crash the app in native code, through interop, or
 * in managed code. Whether the menu shows comes from a feature switch.
 */
using WPFCommonViewModel.Command;
using SnagitCommonDotNet.FeatureSwitch;
using WPFCommonViewModel.ViewModel;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.Utilities
{
	public class DebugMenuCrashViewModel : ViewModelBase
	{
		public DebugMenuCrashViewModel()
		{
		}

		/// <summary>
		/// Read once, when the view model is constructed.
		/// </summary>
		public bool ShowDebugMenu { get; }
			= FeatureSwitchManager.Instance().IsFeatureEnabled(SwitchedFeature.FEATURE_DEBUG_MENU);

		/// <summary>
		/// Each command is created on first access and cached in its backing field.
		/// </summary>
		public RelayCommand OnCrashInNativeCommand =>
			_onCrashInNativeCommand ?? (_onCrashInNativeCommand = new RelayCommand(CrashInNative));

		/// <summary>
		/// The controller is resolved on each execution, not at construction.
		/// </summary>
		private void CrashInNative()
			=> DependencyContainer.Resolve<ICrashInNativeController>().DoCrashInNative();

		public RelayCommand OnCrashInInteropCommand =>
			_onCrashInInteropCommand ?? (_onCrashInInteropCommand = new RelayCommand(CrashInInterop));
		private void CrashInInterop()
			=> DependencyContainer.Resolve<ICrashInInteropController>().DoCrashInInterop();

		/// <summary>
		/// Nothing here catches this exception, so it propagates out of the command's execution.
		/// </summary>
		private void DoManagedApplicationExceptionCrash() => throw new System.ApplicationException("C# throwing ApplicationException");

		public RelayCommand OnCrashInManagedCommand => 
			_onCrashInManagedCommand ?? (_onCrashInManagedCommand = new RelayCommand(DoManagedApplicationExceptionCrash));


		private RelayCommand _onCrashInNativeCommand;
		private RelayCommand _onCrashInInteropCommand;
		private RelayCommand _onCrashInManagedCommand;
	}
}
