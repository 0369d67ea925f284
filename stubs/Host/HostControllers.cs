// Stand-in for the native host's controllers that the common library (014) calls back on: plain answers,
// each action written to the console. The licence answer is always unlicensed (evaluation); nothing is unlocked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using SnagitCommonDotNet.About;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.Licensing;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.ProgramOutput;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;

namespace Host
{
    internal sealed class HostOutputController : IOutputController
    {
        private readonly string _manifestUrl;

        public HostOutputController(string manifestUrl)
        {
            _manifestUrl = manifestUrl;
        }

        public int RestartRequests { get; private set; }

        public List<string> InstalledNotifications { get; } = new List<string>();

        public bool PrepareScreencast() => true;

        public void NotifyOutputInstalled(string outputId)
        {
            InstalledNotifications.Add(outputId);
            Console.WriteLine("host: output installed " + outputId);
        }

        public void TryToRestartSnagit()
        {
            RestartRequests++;
            Console.WriteLine("host: restart requested");
        }

        public string GetOutputManifestUrl() => _manifestUrl;

        public void TrackOutput(string outputId) => Console.WriteLine("host: output used " + outputId);

        public bool VerifySignature(string dllPath)
        {
            try
            {
                X509Certificate.CreateFromSignedFile(dllPath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    internal sealed class HostAboutDialogController : IAboutDialogController
    {
        public void OnSupport(IntPtr parentHandle) => Console.WriteLine("host: support");

        public void OnPrivacyPolicy() => Console.WriteLine("host: privacy policy");

        public void OnDetailedBuildInfo(IntPtr parentHandle) => Console.WriteLine("host: build info");

        public string GetVersionString() => typeof(HostAboutDialogController).Assembly.GetName().Version.ToString();

        public string GetCopyrightString() => "Copyright (c) ObsaDex";

        public bool IsDranetroMode() => false;

        public bool IsBetaMode() => false;

        public string GetOrganizationString() => string.Empty;

        public LicenseType GetLicenseType() => LicenseType.LicenseEval;

        public bool UsePassiveLicensing() => false;
    }

    internal sealed class HostLicensing : ILicensingWrapperController, IRegistrationManager
    {
        public void ReturnLicense() => Console.WriteLine("host: no licence to return");

        public ManagedLicenseType GetManagedLicenseType() => ManagedLicenseType.LicenseEval;

        public string GetDeactivationCertificateRequest() => string.Empty;

        public void ShutdownSnagit() => Console.WriteLine("host: shutdown requested");
    }

    internal sealed class HostSignInContextController : ISignInContextController
    {
        private readonly string _clientId;

        public HostSignInContextController(string clientId)
        {
            _clientId = clientId;
        }

        public string GetClientId() => _clientId;

        public string GetClientSecret() => string.Empty;

        public string GetAccessToken() => null;

        public string GetSignInToken() => null;

        public string GetRefreshToken() => null;

        public bool IsUserSignedIn() => false;

        public bool SignOut() => true;

        public void SignInAsync() => Console.WriteLine("host: sign-in requested");
    }

    internal sealed class HostFeatureSwitchController : IFeatureSwitchController
    {
        private readonly Dictionary<string, bool> _switches = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        public bool IsFeatureEnabled(string featureName) => _switches.TryGetValue(featureName, out var on) && on;

        public void SetFeatureSwitchEnabled(string featureName, bool enabled) => _switches[featureName] = enabled;
    }

    internal sealed class HostProgramOutputManagerController : IProgramOutputManagerController
    {
        public bool ProgramExists(string executable) => File.Exists(Environment.ExpandEnvironmentVariables(executable));
    }

    internal sealed class HostIdentityWrapperController : IObsaDexIdentityWrapperController
    {
        public List<string> SurveyAnswers { get; } = new List<string>();

        public bool PostSurveyAnswer(string surveyId, string questionText, string answerText, bool optUserIntoEmailMarketing = true)
        {
            SurveyAnswers.Add(surveyId + ": " + questionText + " = " + answerText);
            return true;
        }

        public bool HasSurveyAnswer() => SurveyAnswers.Count > 0;

        public void SignInAsync() => Console.WriteLine("host: sign-in requested");

        public void RefuseTrialSurveyCompletion() => Console.WriteLine("host: trial survey refused");
    }

    internal sealed class HostTrackerbirdController : ITrackerbirdController
    {
        public Dictionary<int, string> CustomProperties { get; } = new Dictionary<int, string>();

        public void TrackEventUnderGroup(TrackerGroup trackerGroup, TrackerEvent trackerEvent) => Console.WriteLine($"host: track {trackerGroup}/{trackerEvent}");

        public void TrackEventUnderGroupNum(TrackerGroup trackerGroup, TrackerEvent trackerEvent, double num) => Console.WriteLine($"host: track {trackerGroup}/{trackerEvent} {num}");

        public void SetCustomProperty(int index, string propertyValue) => CustomProperties[index] = propertyValue;

        public string GetNextManualReachOutMessage() => string.Empty;

        public bool SyncWithServer(bool forceSync) => false;

        public void RestartTracking()
        {
        }
    }

    internal sealed class HostAppUtilsController : IAppUtilsController
    {
        public bool IsBetaActive() => false;
    }

    internal sealed class HostIPCNotifyController : IIPCNotifyController
    {
        public List<string> Sent { get; } = new List<string>();

        public void SendIPCNotify(IPCNotifyProcess process, IPCNotifyWhich which) => Send(process, which, string.Empty);

        public void SendIPCNotify(IPCNotifyProcess process, IPCNotifyWhich which, int value) => Send(process, which, value.ToString());

        public void SendIPCNotify(IPCNotifyProcess process, IPCNotifyWhich which, string value) => Send(process, which, value);

        private void Send(IPCNotifyProcess process, IPCNotifyWhich which, string value)
        {
            Sent.Add($"{process} {which} {value}".TrimEnd());
            Console.WriteLine("host: ipc " + Sent[Sent.Count - 1]);
        }
    }

    internal sealed class HostRedirect : IRedirect
    {
        private readonly Uri _cloud;

        public HostRedirect(Uri cloud)
        {
            _cloud = cloud;
        }

        public string GetProductName() => "ObsaDex Capture";

        public string ResolveRedirectToUrl(string redirect) => new Uri(_cloud, "redirect/" + Uri.EscapeDataString(redirect ?? string.Empty)).ToString();

        public void LaunchRedirect(string redirect) => Console.WriteLine("host: open " + ResolveRedirectToUrl(redirect));

        public void LaunchHelpRedirect(string redirect) => Console.WriteLine("host: open help " + ResolveRedirectToUrl(redirect));
    }

    internal sealed class HostCrashControllers : ICrashInNativeController, ICrashInInteropController
    {
        public void DoCrashInNative() => Environment.FailFast("crash in native requested from the debug menu");

        public void DoCrashInInterop() => Environment.FailFast("crash in interop requested from the debug menu");
    }

    // The host's own application object for the common library's WPF windows.
    internal sealed class HostDotNetAppUtils : DotNetAppUtils
    {
        public HostDotNetAppUtils(IRegistryConfig registry)
            : base(registry)
        {
        }

        protected override System.Windows.Application CreateApplication() => System.Windows.Application.Current ?? new SnagitCommonDotNet.App();
    }
}
