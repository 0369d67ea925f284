using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Identity.Product.Services;
using Identity.Product.Services.Impl;
using Identity.Product.Services.Impl.KeyConveyor;
using Identity.Product.Services.Impl.ServerAccess;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using Identity.Product.UI;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.Interfaces.Window;
using Identity.Product.UI.ViewModel;
using ObsaDex.Logging;

namespace AccountController
{
    /// <summary>
    /// Drives sign-in (browser + PKCE + local redirect), the profile cache, the identity window,
    /// and hands unlock and trial reset to the host.
    /// </summary>
    public sealed class IdentityAccountController : IAccountControllerImpl, IProductAction
    {
        private readonly ProductData _product;
        private readonly IContentProvider _content;
        private readonly IUnlocker _unlocker;
        private readonly ITrialManager _trialManager;
        private readonly IUserAction _userAction;
        private readonly IBrowser _browser;
        private readonly IPkceGenerator _pkce;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IServerAccess _server;
        private readonly IWindowFactory _windowFactory;
        private IIdentity _window;

        public IdentityAccountController(ProductData product, IContentProvider content, IUnlocker unlocker, ITrialManager trialManager, IUserAction userAction,
            IBrowser browser = null, IWindowFactory windowFactory = null)
        {
            _product = product;
            _content = content;
            _unlocker = unlocker;
            _trialManager = trialManager;
            _userAction = userAction;
            _browser = browser ?? new Browser();
            _windowFactory = windowFactory ?? new WindowFactory();
            _pkce = new PkceGenerator();
            _httpClientFactory = new HttpClientFactory();
            _server = new ObsaDexServer(product.Credentials, new JwtToModelTokenConverter(), _httpClientFactory);
            ProfileCache.Restore(Profile, product);
        }

        public UserProfile Profile { get; } = new UserProfile();

        public IdentityViewModel ViewModel { get; private set; }

        public IAccountListener Listener { get; set; }

        public TimeSpan SignInTimeout { get; set; } = TimeSpan.FromMinutes(5);

        public bool SignedIn => Profile.HasAccount && !string.IsNullOrEmpty(Profile.Token.AccessToken);

        public Task<bool> LastSignIn { get; private set; } = Task.FromResult(false);

        public Outcome ShowIdentityWindow(IntPtr parentHwnd, int trialLength, int trialDaysLeft, bool trialIsExtended, bool trialExpired)
        {
            CreateViewModel();
            _window = (IIdentity)_windowFactory.GetWindow(WindowType.Identity);
            _window.ParentHwnd = parentHwnd;
            _window.ViewModel = ViewModel;
            _window.UpdateTrial(trialLength, trialDaysLeft, trialIsExtended, trialExpired);
            _window.Update(SignedIn, trialExpired, Profile.User.DisplayName, Profile.User.EmailAddress, Profile.User.ProfilePictureUrl);
            _window.ShowModal();
            var outcome = _window.ModalResult;
            _window = null;
            if (outcome == Outcome.Refused)
            {
                Listener?.OnSignInRefused();
            }

            return outcome;
        }

        public IdentityViewModel CreateViewModel()
        {
            ViewModel = new IdentityViewModel(_content, this, this) { SignedIn = SignedIn };
            ViewModel.ProductVm.ProductName = _product.Name;
            return ViewModel;
        }

        public void SignInToAccountAsync()
        {
            LastSignIn = SignInAsync();
        }

        public void SignInToRetrieveKey()
        {
            LastSignIn = RetrieveKeyAsync();
        }

        public bool SignOutOfAccount(bool signOutOfBrowser)
        {
            if (!SignedIn)
            {
                return false;
            }

            Profile.Token.Revoke();
            Profile.User.Clear();
            ProfileCache.Write(Profile, _product);
            if (signOutOfBrowser)
            {
                _browser.OpenNewWindow(_content.GetSignOutLink());
            }

            UpdateWindow();
            Listener?.OnSignedOut();
            return true;
        }

        public Task<bool> UnlockProductFromKeyAsync(string key)
        {
            return Task.Run(() => _unlocker.UnlockThreadSafe(key, UnlockContext.UserInitiated));
        }

        public bool TrialReset()
        {
            var purchase = ViewModel?.PurchaseVm;
            if (purchase == null || !Identity.Product.UI.Helpers.CanExtendTrialNow(Identity.Product.UI.Constants.TrialExtensionText, purchase.DaysRemaining, purchase.IsExtendedTrial))
            {
                return false;
            }

            return _trialManager.TrialReset();
        }

        public void UnlockProductRequest(IdentityViewModel pvm)
        {
            pvm.CurrentViewState = IdentityViewModel.ViewState.EnterKeyViewState;
        }

        public async Task<User> RefreshUserAsync()
        {
            var user = await _server.GetUserAsync(Profile).ConfigureAwait(false);
            Profile.User = user;
            ProfileCache.Write(Profile, _product);
            return user;
        }

        private async Task<bool> SignInAsync()
        {
            try
            {
                var verifier = _pkce.GetCodeVerifier();
                var challenge = _pkce.GetCodeChallenge(verifier);
                var redirectUri = new Uri($"http://127.0.0.1:{FreePort()}/");
                string code;
                using (var listener = new HttpListener())
                {
                    listener.Prefixes.Add(redirectUri.AbsoluteUri);
                    listener.Start();
                    _browser.OpenNewWindow(AuthorizeUri(redirectUri, challenge));
                    var contextTask = listener.GetContextAsync();
                    if (await Task.WhenAny(contextTask, Task.Delay(SignInTimeout)).ConfigureAwait(false) != contextTask)
                    {
                        Listener?.OnSignInCanceled();
                        return false;
                    }

                    var context = contextTask.Result;
                    code = context.Request.QueryString["code"];
                    context.Response.Redirect(_content.GetRedirectLink().AbsoluteUri);
                    context.Response.Close();
                }

                if (string.IsNullOrEmpty(code))
                {
                    Listener?.OnSignInCanceled();
                    return false;
                }

                Profile.Token.Copy(await _server.GetTokenAsync(code, redirectUri, verifier).ConfigureAwait(false));
                Profile.HasAccount = true;
                Listener?.OnSignInAuthenticated();
                Profile.User = await _server.GetUserAsync(Profile).ConfigureAwait(false);
                Profile.Survey = await _server.GetSurveyAsync(_product, Profile).ConfigureAwait(false);
                ProfileCache.Write(Profile, _product);
                if (Profile.Survey.SurveyResponses.Count > 0)
                {
                    Listener?.OnSurveysReceived();
                }

                UpdateWindow();
                Listener?.OnSignedIn();
                return true;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                Listener?.OnSignInError(ex.Message);
                return false;
            }
        }

        private async Task<bool> RetrieveKeyAsync()
        {
            if (!SignedIn && !await SignInAsync().ConfigureAwait(false))
            {
                return false;
            }

            var key = await KeyConveyorFactory().RetrieveKeyAsync().ConfigureAwait(false);
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }

            var unlocked = await UnlockProductFromKeyAsync(key).ConfigureAwait(false);
            if (ViewModel != null)
            {
                ViewModel.IsUnlocked = unlocked;
            }

            return unlocked;
        }

        private IKeyConveyor KeyConveyorFactory()
        {
            return Factory.GetKeyConveyor(_product, Profile, _httpClientFactory);
        }

        private Uri AuthorizeUri(Uri redirectUri, string challenge)
        {
            var query = "response_type=code&client_id=" + Uri.EscapeDataString(_product.Credentials.ClientIdentifier ?? string.Empty)
                + "&redirect_uri=" + Uri.EscapeDataString(redirectUri.AbsoluteUri)
                + "&code_challenge=" + challenge + "&code_challenge_method=S256"
                + "&scope=" + Uri.EscapeDataString(string.Join(" ", _product.Credentials.Scopes));
            var signIn = new UriBuilder(_content.GetSignInLink(ViewModel != null && !ViewModel.IsUnlocked && !ViewModel.KeyRegistered));
            signIn.Query = string.IsNullOrEmpty(signIn.Query) ? query : signIn.Query.TrimStart('?') + "&" + query;
            return signIn.Uri;
        }

        private void UpdateWindow()
        {
            var window = _window;
            var viewModel = ViewModel;
            if (window == null || viewModel == null)
            {
                return;
            }

            window.InvokeOnMainThread(() =>
            {
                viewModel.SignedIn = SignedIn;
                window.Update(SignedIn, viewModel.PurchaseVm.TrialExpired, Profile.User.DisplayName, Profile.User.EmailAddress, Profile.User.ProfilePictureUrl);
                if (SignedIn && viewModel.ShouldShutdownOnSuccessfulSignIn())
                {
                    window.ModalResult = Outcome.Closed;
                    window.Shutdown();
                }
            });
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Purchase() => _userAction.Purchase();

        public void ShowMyAccount() => _userAction.ShowMyAccount();

        public void LostKey() => _userAction.LostKey();

        public void Subscribe() => _userAction.Subscribe();

        public void ContactUs() => _userAction.ContactUs();

        public void GiveFeedback() => _userAction.GiveFeedback();

        public bool ExtendTrial() => _trialManager.ExtendTrial();

        bool ITrialManager.TrialReset() => TrialReset();

        public void OnTrialWelcomeComplete() => _trialManager.OnTrialWelcomeComplete();
    }
}
