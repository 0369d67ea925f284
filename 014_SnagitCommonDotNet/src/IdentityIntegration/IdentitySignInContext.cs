/*
 * Shows a survey window at first run or when the trial welcome finishes, and force-closes it after
 * sign-in or when the parent window closes. Collaborators come from the full constructor. When the
 * parameterless constructor is used, each getter resolves them from the container on every call. A
 * survey is shown only if the registry allows it and none of the loaded questions has been
 * answered or skipped. An in-progress flag is set while the window is being shown so callers can
 * query it.
 */
using System.Linq;
using System.Windows;
using Unity;
using SnagitCommonDotNet.Licensing;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Survey;
using SnagitCommonDotNet.Survey.Utils;
using SnagitCommonDotNet.Utilities;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.IdentityIntegration
{
	public class IdentitySignInContext : IIdentitySignInContextInterop
	{
		#region Constructors

		/// <summary>
		/// Unity uses this parameterless constructor, so every field starts null and the Get
		/// methods resolve collaborators lazily.
		/// </summary>
		[InjectionConstructor]
		public IdentitySignInContext() { }

		public IdentitySignInContext(
			ISurveyPersistence surveyPersistence,
			IParentWindowWrapper parentWindowWrapper,
			ILicensingWrapperController licensingController,
			ISurveyLoader surveyLoader,
			ISurveyWindowVm surveyWindowVm,
			IRegistryConfig registry)
		{
			_surveyPersistence = surveyPersistence;
			_parentWindowWrapper = parentWindowWrapper;
			// Closing the parent window also force-closes any open survey window.
			_parentWindowWrapper.WindowBeforeClosing += (_, __) => OnParentWindowBeforeClosing();
			_licensingController = licensingController;
			_surveyLoader = surveyLoader;
			_registry = registry;
			SurveyWindowVm = surveyWindowVm;
		}

		#endregion

		#region Public Methods

		public void OnSignedIn()
		{
			IsSignedIn = true;
			if (SurveyWindowVm != null)
				SurveyWindowVm.IsSignedIn = IsSignedIn;

			// Pushes survey persistence to the remote side before deciding whether an open survey
			// window is still needed.
			GetSurveyPersistence().SyncToRemote();
			// With no arguments, IsSurveyNeeded reloads the surveys in non-trial mode.
			if (SurveyWindowVm != null && !IsSurveyNeeded())
				ForceCloseSurveyWindow();
		}

		public void OnTrialWelcomeComplete(bool isRegistered)
		{
			ShowSurveyIfNeeded(isRegistered);
		}
		public void OnFirstRun(bool isRegistered)
		{
			ShowSurveyIfNeeded(isRegistered);
		}

		public bool IsSurveyInProgress()
		{
			return _isSurveyInProgress;
		}

		#endregion

		#region Private Methods

		private void ShowSurveyIfNeeded(bool isRegistered)
		{
			bool isTrialMode = !isRegistered;

			// The trial flag selects which surveys are loaded, and it is also copied to the view
			// model below.
			var surveys = GetSurveyLoader().LoadSurveys(SurveysJsonFile, isTrialMode);
			if (!IsSurveyNeeded(surveys, isTrialMode))
				return;

			SurveyWindowVm = GetSurvyeWindowVm();

			var parentWindow = GetWindowWrapper();
			// The view model is assigned before this check, so if the parent window is missing,
			// the resolved view model stays held and gets reused next time.
			if (SurveyWindowVm == null || parentWindow == null)
				return;

			SurveyWindowVm.TrialMode = isTrialMode;
			SurveyWindowVm.IsSignedIn = IsSignedIn;
			SurveyWindowVm.SurveyQuestions = surveys;
			// Saving the registration key type to the cloud is offered only for single-user
			// managed licenses.
			SurveyWindowVm.CanSaveRegKeyTypeToCloud = GetLicensingWrapperController().GetManagedLicenseType() == Licensing.ManagedLicenseType.LicenseSingleUser;

			// The in-progress flag is true only for the duration of the ShowWindow call.
			_isSurveyInProgress = true;
			SurveyWindowVm.ShowWindow(parentWindow.Handle);
			_isSurveyInProgress = false;

			SurveyWindowVm = null; // Clear out our window vm so that next time we create a fresh one
		}

		/// <summary>
		/// Returns false when the registry disallows surveys or loading returns null. An empty
		/// array counts as needed, because All is true for an empty sequence.
		/// </summary>
		private bool IsSurveyNeeded(Survey.Model.Survey[] surveys = null, bool isTrialMode = false)
		{
			if (!GetRegistryConfig().GetValue(BoolItem.AllowSurvey))
				return false;

			if (surveys == null)
				surveys = GetSurveyLoader().LoadSurveys(SurveysJsonFile, isTrialMode);

			var surveyPersistence = GetSurveyPersistence();
			return surveys != null && surveys.All(x => !surveyPersistence.IsQuestionAnswered(x.Id) && !surveyPersistence.IsQuestionSkipped(x.Id));
		}

		private void OnParentWindowBeforeClosing()
		{
			ForceCloseSurveyWindow();
		}

		private void ForceCloseSurveyWindow()
		{
			// Closes the first open SurveyWindow, if any. Nothing happens when there is no current
			// Application.
			var surveyWindow = Application.Current?.Windows.OfType<SurveyWindow>().FirstOrDefault();
			surveyWindow?.CloseForced();
		}

		/// <summary>
		/// A wrapper resolved here gets the same closing hook the constructor attaches.
		/// </summary>
		private IParentWindowWrapper GetWindowWrapper()
		{
			if (_parentWindowWrapper != null)
				return _parentWindowWrapper;

			var parentWindow = DependencyContainer.Resolve<IParentWindowWrapper>();
			parentWindow.WindowBeforeClosing += (_, __) => OnParentWindowBeforeClosing();
			return parentWindow;
		}

		private ILicensingWrapperController GetLicensingWrapperController()
		{
			return _licensingController ?? DependencyContainer.Resolve<ILicensingWrapperController>();
		}

		private ISurveyLoader GetSurveyLoader()
		{
			return _surveyLoader ?? DependencyContainer.Resolve<ISurveyLoader>();
		}

		private ISurveyPersistence GetSurveyPersistence()
		{
			return _surveyPersistence ?? DependencyContainer.Resolve<ISurveyPersistence>();
		}

		/// <summary>
		/// Reuses a view model that is still held, otherwise resolves a new one.
		/// </summary>
		private ISurveyWindowVm GetSurvyeWindowVm()
		{
			return SurveyWindowVm ?? DependencyContainer.Resolve<ISurveyWindowVm>();
		}

		private IRegistryConfig GetRegistryConfig()
		{
			return _registry ?? DependencyContainer.Resolve<IRegistryConfig>();
		}

		#endregion

		#region Private Static Members

		private const string SurveysJsonFile = "JtbdSurvey.json";

		#endregion

		#region Private Members

		private readonly ISurveyPersistence _surveyPersistence;
		private readonly IParentWindowWrapper _parentWindowWrapper;
		private readonly ILicensingWrapperController _licensingController;
		private readonly ISurveyLoader _surveyLoader;
		private readonly IRegistryConfig _registry;

		private ISurveyWindowVm SurveyWindowVm { get; set; }

		private bool IsSignedIn { get; set; }

		private bool _isSurveyInProgress;

		#endregion
	}
}
