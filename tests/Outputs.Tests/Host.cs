using System.Collections.Generic;
using System.IO;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Utilities;

namespace Outputs.Tests
{
    /// <summary>The native host's side of the outputs, as the tests play it: a plain controller that records what 014 tells it.</summary>
    internal sealed class HostOutputController : IOutputController, IRedirect, ISignInContextController, IAppUtilsController, IFeatureSwitchController
    {
        public List<string> Installed { get; } = new List<string>();

        public bool PrepareScreencast() => true;

        public void NotifyOutputInstalled(string outputId) => Installed.Add(outputId);

        public void TryToRestartSnagit()
        {
        }

        public string GetOutputManifestUrl() => null;

        public void TrackOutput(string outputId)
        {
        }

        public bool VerifySignature(string dllPath) => File.Exists(dllPath);

        public string GetProductName() => "Host";

        public string ResolveRedirectToUrl(string redirect) => redirect;

        public void LaunchRedirect(string redirect)
        {
        }

        public void LaunchHelpRedirect(string redirect)
        {
        }

        public string GetClientId() => "client";

        public string GetAccessToken() => null;

        public string GetSignInToken() => null;

        public string GetRefreshToken() => null;

        public bool IsUserSignedIn() => false;

        public bool SignOut() => true;

        public void SignInAsync()
        {
        }

        public string GetClientSecret() => null;

        public bool IsBetaActive() => false;

        public bool IsFeatureEnabled(string featureName) => false;

        public void SetFeatureSwitchEnabled(string featureName, bool enabled)
        {
        }
    }
}
