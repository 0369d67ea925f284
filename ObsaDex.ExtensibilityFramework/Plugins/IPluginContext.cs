using System;

namespace ObsaDex.ExtensibilityFramework.Plugins
{
    public interface IPluginContext
    {
        nint GetParentWindowHwnd();

        string GetPreferencesDirectory(string id);

        string GetPreferencesDirectory(string pluginId, string moduleId);

        string GetProductName();

        string GetServerEnvironment();
    }

    public interface ISignInContext<T>
    {
        bool IsSignedIn();

        void LaunchSignIn();

        void ForceReauthorization();

        event EventHandler<EventArgs> UserSignedIn;
    }

    public class OAuthAuthenticationInfo
    {
        public OAuthAuthenticationInfo(string clientId, string clientSecret, string signInUrl, Func<string> accessToken, Func<string> signInToken, Func<string> refreshToken)
        {
        }
    }
}
