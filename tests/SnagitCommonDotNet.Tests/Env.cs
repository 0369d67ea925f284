using System;
using System.Collections.Generic;
using System.IO;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.ProgramOutput;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.Tests
{
    /// <summary>One process-wide setup: Mono's registry and the per-user folders in a temp root, then the library's own composition.</summary>
    internal static class Env
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "snagitcommon-tests-" + Guid.NewGuid().ToString("N"));
        private static readonly object Lock = new object();
        private static bool _ready;

        public static readonly FakeHost Host = new FakeHost();

        public static string SettingsDir => Path.Combine(Root, "settings");

        public static IDependencyContainer Container
        {
            get
            {
                lock (Lock)
                {
                    if (!_ready)
                    {
                        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
                        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
                        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
                        DependencyInjection.Initialize();
                        var container = Dependency.DependencyContainer;
                        container.RegisterInstance<IFeatureSwitchController>(Host);
                        container.RegisterInstance<IProgramOutputManagerController>(Host);
                        container.RegisterInstance<ITrackerbirdController>(Host);
                        container.RegisterInstance<IObsaDexIdentityWrapperController>(Host);
                        container.Resolve<IRegistryConfig>().SetValue(StringItem.UserSettingsPath, SettingsDir);
                        _ready = true;
                    }

                    return Dependency.DependencyContainer;
                }
            }
        }
    }

    /// <summary>The native host's side of the controllers these jobs call, kept in memory.</summary>
    internal sealed class FakeHost : IFeatureSwitchController, IProgramOutputManagerController, ITrackerbirdController, IObsaDexIdentityWrapperController
    {
        public readonly Dictionary<string, bool> Switches = new Dictionary<string, bool>();
        public readonly HashSet<string> InstalledPrograms = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<int, string> CustomProperties = new Dictionary<int, string>();
        public readonly List<string> PostedAnswers = new List<string>();
        public bool PostSucceeds = true;

        public bool IsFeatureEnabled(string featureName) => Switches.TryGetValue(featureName, out var on) && on;

        public void SetFeatureSwitchEnabled(string featureName, bool enabled) => Switches[featureName] = enabled;

        public bool ProgramExists(string executable) => InstalledPrograms.Contains(executable);

        public void TrackEventUnderGroup(TrackerGroup trackerGroup, TrackerEvent trackerEvent) { }

        public void TrackEventUnderGroupNum(TrackerGroup trackerGroup, TrackerEvent trackerEvent, double num) { }

        public void SetCustomProperty(int index, string propertyValue) => CustomProperties[index] = propertyValue;

        public string GetNextManualReachOutMessage() => string.Empty;

        public bool SyncWithServer(bool forceSync) => true;

        public void RestartTracking() { }

        public bool PostSurveyAnswer(string surveyId, string questionText, string answerText, bool optUserIntoEmailMarketing = true)
        {
            if (PostSucceeds)
            {
                PostedAnswers.Add(surveyId + "=" + answerText);
            }

            return PostSucceeds;
        }

        public bool HasSurveyAnswer() => false;

        public void SignInAsync() { }

        public void RefuseTrialSurveyCompletion() { }
    }
}
