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
        T GetAuthenticationInfo();

        bool IsSignedIn();

        void LaunchSignIn();

        void ForceReauthorization();

        event EventHandler<EventArgs> UserSignedIn;
    }

    public class OAuthAuthenticationInfo
    {
        private readonly Func<string> _accessToken;
        private readonly Func<string> _signInToken;
        private readonly Func<string> _refreshToken;

        public OAuthAuthenticationInfo(string clientId, string clientSecret, string signInUrl, Func<string> accessToken, Func<string> signInToken, Func<string> refreshToken)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
            SignInUrl = signInUrl;
            _accessToken = accessToken;
            _signInToken = signInToken;
            _refreshToken = refreshToken;
        }

        public string ClientId { get; }

        public string ClientSecret { get; }

        public string SignInUrl { get; }

        public string AccessToken => _accessToken?.Invoke();

        public string SignInToken => _signInToken?.Invoke();

        public string RefreshToken => _refreshToken?.Invoke();
    }
}
