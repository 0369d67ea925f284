/*
 * Adapts a sign-in controller to the OAuth sign-in context interfaces. It packages the client id,
 * client secret, a token endpoint chosen by server environment and three token getters into an
 * authentication info object. Sign-in state queries and sign-in requests are forwarded to the
 * controller, and UserSignedIn is raised whenever OnSignedIn is called. The endpoint is picked
 * again each time authentication info is built, so a change of environment shows up on the next
 * call.
 */
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.CyroTro;
using System;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace SnagitCommonDotNet.Outputs
{
    public class SignInContext : ISignInContext<OAuthAuthenticationInfo>, IAppContext, ISignInContextInterop
    {
        /// <summary>
        /// One token endpoint per server environment; GetSignInUrl chooses among them.
        /// </summary>
        private const string Auth0UrlDev = "https://login.dev.example/oauth/token";
        private const string Auth0UrlStage = "https://login.stage.example/oauth/token";
        private const string Auth0UrlLive = "https://login.live.example/oauth/token";

        private readonly ISignInContextController _controller;
        private readonly IServerEnvironmentManager _environmentManager;
        private readonly IFeatureSwitchController _featureSwitchController;

        public SignInContext(ISignInContextController controller,
                             IServerEnvironmentManager environmentManager,
                             IFeatureSwitchController featureSwitchController)
        {
            _controller = controller;
            _environmentManager = environmentManager;
            _featureSwitchController = featureSwitchController;
        }

        public OAuthAuthenticationInfo GetAuthenticationInfo()
        {
            // Client id and secret are read once here, but the three tokens are passed as
            // delegates, so each read asks the controller at that moment instead of using a value
            // captured now.
            return new OAuthAuthenticationInfo(
                _controller.GetClientId(),
                _controller.GetClientSecret(),
                GetSignInUrl(),
                () => _controller.GetAccessToken(),
                () => _controller.GetSignInToken(),
                () => _controller.GetRefreshToken()
            );
        }

        public bool IsSignedIn()
        {
            return _controller.IsUserSignedIn();
        }

        public void LaunchSignIn()
        {
            // Nothing here waits on or checks the result of the sign-in request.
            _controller.SignInAsync();
        }

        public void OnSignedIn()
        {
            // The null-conditional invoke makes raising the event with no subscribers a no-op.
            UserSignedIn?.Invoke(this, EventArgs.Empty);
        }

        public void ForceReauthorization()
        {
            // Order matters: signing out before signing in makes the user authorize again instead
            // of staying on the current sign-in.
            _controller.SignOut();
            _controller.SignInAsync();
        }

        private string GetSignInUrl()
        {
            switch (_environmentManager.GetServerEnvironment())
            {
                case ServerEnvironment.Dev:
                    return Auth0UrlDev;
                case ServerEnvironment.Stage:
                    return Auth0UrlStage;
                // Any environment other than Dev or Stage, including an unrecognized value, falls
                // back to the live endpoint.
                default:
                    return Auth0UrlLive;
            }
        }

        public event EventHandler<EventArgs> UserSignedIn;
    }
}
