/*
 * Runs a Dropbox OAuth2 code-flow sign-in for a desktop window: it builds an authorize URI whose
 * redirect points at a loopback endpoint on port 8080, and hands that URI to an Authorization
 * object, which reports back through the IAuthorizationCallback methods. On success, the returned
 * code is exchanged for tokens. Login runs the sign-in on a background task and raises
 * AuthenticationComplete when the attempt ends, including when it throws.
 */
using Dropbox.Api;
using System;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using WebUtil;
using WebUtil.Interfaces;

using OutputUtils;


namespace Dropbox.Utils
{
    public class AuthorizationHelper : IAuthorizationCallback
    {
        private const int DefaultPort = 8080;
        private readonly Uri AuthUri = null;
        private readonly IPEndPoint _ipEndPoint = null;
        private readonly Window _windowToForeground = null;
        private readonly string RedirectUrl = "";
        private const string AppSecret = "YOUR_APP_SECRET";
        private const string ApiKey = "YOUR_APP_KEY";

        private string AuthCode;

        /// <summary>
        /// Stays null until SignInCompleted finishes the token exchange, so handlers should check
        /// it for null to tell success from failure.
        /// </summary>
        public OAuth2Response OAuthResponse { get; private set; } = null;


        public AuthorizationHelper(Window windowToForeground)
        {
            _windowToForeground = windowToForeground;
            _ipEndPoint = new IPEndPoint(IPAddress.Loopback, DefaultPort);

            if (_ipEndPoint != null)
            {
                RedirectUrl = $"http://{_ipEndPoint.Address}:{_ipEndPoint.Port}/";

                AuthUri = DropboxOAuth2Helper.GetAuthorizeUri(OAuthResponseType.Code,
                                                              ApiKey,
                                                              new Uri(RedirectUrl),
                                                              state: null,
                                                              forceReapprove: false,
                                                              disableSignup: false);
            }
        }

        public void Login(string authenticatedHtml, string errorHtml, string permissionDenitedHtml)
        {
            if (AuthUri is null)
            {
                return;
            }

            var auth = new Authorization(this, _ipEndPoint);
            // Each caller-supplied page is run through string.Format, so literal braces in it must
            // be doubled; unlisted outcome types yield null.
            auth.GetResponseHtml = (type) =>
            {
                switch (type)
                {
                    case Authorization.ResponseType.Authenticated:
                        return $"HTTP/1.1 200 Okay\r\nContent-Type: text/html; charset=UTF-8 \r\n\r\n{string.Format(CultureInfo.CurrentCulture, authenticatedHtml)}";

                    case Authorization.ResponseType.Error:
                        return $"HTTP/1.1 200 Okay\r\nContent-Type: text/html; charset=UTF-8 \r\n\r\n{string.Format(CultureInfo.CurrentCulture, errorHtml)}";

                    case Authorization.ResponseType.PermissionDenied:
                        return $"HTTP/1.1 200 Okay\r\nContent-Type: text/html; charset=UTF-8 \r\n\r\n{string.Format(CultureInfo.CurrentCulture, permissionDenitedHtml)}";
                }


                return null;
            };

            Task.Factory.StartNew(() => 
            {
                try { auth.SignInAsync(AuthUri).Join(); } catch { }

                // Raised on the background task's thread, so WPF handlers must marshal to the
                // dispatcher.
                AuthenticationComplete?.Invoke(this, EventArgs.Empty);
            });
        }


        public void SignInCompleted(string authCode)
        {
            AuthCode = authCode;

            // Blocks on Result until the code-for-token exchange completes.
            OAuthResponse = DropboxOAuth2Helper.ProcessCodeFlowAsync(AuthCode, ApiKey, AppSecret, RedirectUrl, (HttpClient)null).Result;

            _windowToForeground?.ForegroundAndActivate();
        }


        public void SignInFailed(Exception ex)
        {
        }

        public void SignInCanceled()
        {
        }

        public void SignInTimedOut()
        {
        }

        public event EventHandler AuthenticationComplete;
    }
}
