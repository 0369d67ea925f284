/*
 * Sign-in state and credentials: client id and secret, three token getters, status, sign-out, and
 * a void SignInAsync that callers cannot await.
 */
using ObsaDex.CloudServices.Api;

namespace SnagitCommonDotNet.Outputs
{
    public interface ISignInContextController
    {
        string GetClientId();
        string GetAccessToken();
        string GetSignInToken();
        string GetRefreshToken();

        bool IsUserSignedIn();
        bool SignOut();

        void SignInAsync();

        string GetClientSecret();
    }
}
