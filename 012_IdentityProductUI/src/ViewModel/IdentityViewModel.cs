/*
 * The view model behind the identity and licensing window, built as a state machine over
 * ViewState. It creates its product, profile and purchase child view models lazily, and fetches
 * each content view model once from the content provider. Its commands pass user actions on to the
 * account controller or the product callback. The CurrentViewState setter is the main logic: it
 * records the initial and prior states, resets or swaps content for some states, and raises the
 * notifications that dependent properties such as CancelKeyLinkText need.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CommonManagedRes;
using Identity.Product.UI.Impl;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.Windows;
using NeverTranslateNS;
using ObsaDex.Logging;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace Identity.Product.UI.ViewModel
{
    public sealed class IdentityViewModel : ViewModelBase
    {
        /// <summary>
        /// InvalidViewState is the default value, so a fresh model starts there, and the
        /// CurrentViewState setter treats it as "no initial state yet".
        /// </summary>
        public enum ViewState
        {
            InvalidViewState,
            WelcomeViewState,
            ContinueTrialViewState,
            EnterKeyViewState,
            RegistrationViewState,
            ExpiredViewState,
            TrialEndedViewState
        }

        /// <summary>
        /// All three dependencies stay null under the parameterless constructor, so their uses go
        /// through null-conditional calls.
        /// </summary>
        private readonly IContentProvider _content;
        private readonly IAccountControllerImpl _controller;
        private readonly IProductAction _callback;

        private ProductViewModel _product;
        private ProfileViewModel _profile;
        private PurchaseViewModel _purchase;

        /// <summary>
        /// Caches for the content view models. A null cache is asked for again from the provider on
        /// the next read.
        /// </summary>
        private ContentViewModel _welcomeContentVm;
        private ContentViewModel _enterKeyContentVm;
        private ContentViewModel _registrationContentVm;
        private ContentViewModel _continueTrialContentVm;
        private ContentViewModel _expiredTrialContentVm;
        private ContentViewModel _trialEndedContentVm;

        private string _productUninstall;
        private bool _signedIn;
        private bool _allowKeyPolling;
        private string _key;
        private bool _keyRegistered;
        private bool _keyTypeIsSingleUser;
        private bool _isUnlocked;
        private bool _headerTitleIsVisible = true;

        private ViewState _initialViewState;
        private ViewState _currentViewState;
        private ViewState _priorViewState;

        private ICommand _signInCommand;
        private ICommand _continueTrialCommand;
        private IAsyncCommand _unlockCommand;
        private ICommand _retrieveKeyCommand;
        private ICommand _lostKeyCommand;
        private ICommand _enterUnlockKeyCommand;
        private ICommand _signInToUnlockCommand;
        private ICommand _subscribeCommand;
        private ICommand _signOutCommand;
        private ICommand _contactUsCommand;
        private ICommand _feedbackCommand;

        public IdentityViewModel()
        {
            // Constructor for build to quell error from design viewer.
        }

        public IdentityViewModel(IContentProvider content, IAccountControllerImpl controller, IProductAction callback)
        {
            _content = content;
            _controller = controller;
            _callback = callback;
        }

        /// <summary>
        /// Created on first read and reused afterward, so bindings and the controller share one
        /// instance.
        /// </summary>
        public ProductViewModel ProductVm => _product ?? (_product = new ProductViewModel(_callback));

        public ProfileViewModel ProfileVm => _profile ?? (_profile = new ProfileViewModel(_controller, _callback));

        public PurchaseViewModel PurchaseVm => _purchase ?? (_purchase = new PurchaseViewModel(_callback));

        /// <summary>
        /// The provider's result is cast to ContentViewModel, so the provider must return that type
        /// for this content.
        /// </summary>
        public ContentViewModel WelcomeContentVm => _welcomeContentVm ?? (_welcomeContentVm = (ContentViewModel)_content?.GetContent(ContentType.Welcome));

        public ContentViewModel EnterKeyContentVm => _enterKeyContentVm ?? (_enterKeyContentVm = (ContentViewModel)_content?.GetContent(ContentType.EnterKey));

        public ContentViewModel RegistrationContentVm
        {
            get { return _registrationContentVm ?? (_registrationContentVm = (ContentViewModel)_content?.GetContent(ContentType.Registration)); }
            // Setting this to null drops the cached content, so the next read fetches new
            // registration content from the provider.
            private set
            {
                _registrationContentVm = value;
                OnPropertyChanged(nameof(RegistrationContentVm));
            }
        }

        public ContentViewModel ContinueTrialContentVm => _continueTrialContentVm ?? (_continueTrialContentVm = (ContentViewModel)_content?.GetContent(ContentType.ContinueTrial));

        public ContentViewModel ExpiredContentVm => _expiredTrialContentVm ?? (_expiredTrialContentVm = (ContentViewModel)_content?.GetContent(ContentType.Expired));

        public ContentViewModel TrialEndedContentVm => _trialEndedContentVm ?? (_trialEndedContentVm = (ContentViewModel)_content?.GetContent(ContentType.TrialEnded));

        public string ProductUninstall
        {
            get
            {
                // The link is built once and cached. With no provider it stays null, the getter
                // returns an empty string, and a later read tries again.
                if (_productUninstall == null)
                {
                    if (_content != null)
                    {
                        _productUninstall = string.Format(IdentityProductSDK.UninstallAssistanceLink, _content.GetHelpLink(AssistanceType.Uninstalling));
                        // Raised from inside the getter so bindings re-read the value that was
                        // just built.
                        OnPropertyChanged(nameof(ProductUninstall));
                    }
                }

                return _productUninstall ?? string.Empty;
            }
        }

        /// <summary>
        /// Rebuilt on each read from the current product name, with no change notification of its
        /// own.
        /// </summary>
        public string GetStartedLinkLabel => string.Format(IdentityProductSDK.GetStartedLink, ProductVm.ProductName);

        public string SubscribeLinkLabel => string.Format(IdentityProductSDK.SubscribeLink, ProductVm.ProductName);

        public bool SignedIn
        {
            get { return _signedIn;  }
            set
            {
                // SignedInAs depends on the sign-in state, so it is refreshed only when SignedIn
                // really changes.
                if (SetProperty(ref _signedIn, value, nameof(SignedIn)))
                {
                    OnPropertyChanged(nameof(SignedInAs));
                }
            }
        }

        /// <summary>
        /// An empty address is returned unchanged. Otherwise it is placed into the signed-in text
        /// template.
        /// </summary>
        public string SignedInAs => ProfileVm.EmailAddress.Length > 0 ? string.Format(IdentityProductSDK.SignedInAsText, ProfileVm.EmailAddress) : ProfileVm.EmailAddress;

        public string SignedInToolTip => ProfileVm.EmailAddress;

        public bool HeaderTitleIsVisible
        {
            get { return _headerTitleIsVisible; }
            set { SetProperty(ref _headerTitleIsVisible, value, nameof(HeaderTitleIsVisible)); }
        }

        /// <summary>
        /// Derived from Key, so the Key setter raises its change.
        /// </summary>
        public bool HasKey => !String.IsNullOrEmpty(Key);

        public bool AllowKeyPolling
        {
            get { return _allowKeyPolling; }
            set { SetProperty(ref _allowKeyPolling, value, nameof(AllowKeyPolling)); }
        }

        public string Key
        {
            get { return _key; }
            set
            {
                if (SetProperty(ref _key, value, (nameof(Key))))
                {
                    OnPropertyChanged(nameof(HasKey));
                }
            }
        }

        /// <summary>
        /// A plain property with no change notification.
        /// </summary>
        public string OriginalKey { get; set; }

        public bool KeyRegistered
        {
            get { return _keyRegistered; }
            set { SetProperty(ref _keyRegistered, value, nameof(KeyRegistered)); }
        }

        public bool KeyTypeIsSingleUser
        {
            get { return _keyTypeIsSingleUser; }
            set { SetProperty(ref _keyTypeIsSingleUser, value, nameof(KeyTypeIsSingleUser)); }
        }

        public string CancelKeyLinkText
        {
            get
            {
                // Shows Back only when the key page is current and the window did not open on it.
                // For example, initial Welcome and current EnterKey gives Back, while initial
                // EnterKey gives Cancel. Both state setters raise this property.
                if (CurrentViewState != ViewState.EnterKeyViewState || (InitialViewState == ViewState.EnterKeyViewState))
                {
                    return IdentityProductSDK.CancelLink;
                }
                return IdentityProductSDK.BackLink;
            }
        }

        public bool IsUnlocked
        {
            get { return _isUnlocked; }
            set { SetProperty(ref _isUnlocked, value, nameof(IsUnlocked)); }
        }

        public ViewState InitialViewState
        {
            get { return _initialViewState; }
            set
            {
                if (SetProperty(ref _initialViewState, value, nameof(InitialViewState)))
                {
                    OnPropertyChanged(nameof(CancelKeyLinkText));
                }
            }
        }

        public ViewState CurrentViewState
        {
            get
            {
                return _currentViewState;
            }
            set
            {
                // Assigning the same state again returns early, so the prior state and the log
                // entry are left as they were.
                if (_currentViewState == value)
                {
                    return;
                }

                // The first real state assigned becomes the initial state, and it is kept
                // afterward unless set explicitly.
                if (InitialViewState == ViewState.InvalidViewState)
                {
                    InitialViewState = value;
                }

                // Captured before _currentViewState changes, so it holds the state being left.
                PriorViewState = _currentViewState;

                if (value == ViewState.RegistrationViewState)
                {
                    // Get a new reg code next time we get into the RegViewState.
                    RegistrationContentVm = null;
                }
                else if (value == ViewState.EnterKeyViewState && PurchaseVm.TrialExpired)
                {
                    // If the user has arrived in the enter license key page with an expired product, the initial
                    // and prior views become the expired view matching the kind of trial that ran out.
                    ViewState endView = PurchaseVm.IsExtendedTrial ? ViewState.TrialEndedViewState : ViewState.ExpiredViewState;
                    // This assignment also stops the initial state from being EnterKey, so
                    // CancelKeyLinkText shows Back on the key page.
                    InitialViewState = PriorViewState = endView;
                }

                // Hide the header title on the welcome view.
                HeaderTitleIsVisible = (value != ViewState.WelcomeViewState);

                // The trial-ended view displays no image.
                if (value == ViewState.TrialEndedViewState)
                {
                    // Reading the property fetches the trial-ended content if it has not been
                    // fetched yet.
                    TrialEndedContentVm.DisplayImage = false;
                }

                // The field is assigned only after the side effects above, so handlers raised
                // during them still see the state being left.
                _currentViewState = value;
                OnPropertyChanged(nameof(CurrentViewState));
                OnPropertyChanged(nameof(CancelKeyLinkText));
                // The logged prior state may be the expired view that replaced it above, not the
                // state actually left.
                Log.Info(NeverTranslateClass.NeverTranslate($"--- CurrentViewState: {PriorViewState} --> {_currentViewState} ---"));
            }
        }

        public ViewState PriorViewState
        {
            get { return _priorViewState; }
            private set { SetProperty(ref _priorViewState, value, nameof(PriorViewState)); }
        }

        public ICommand SignInCommand
        {
            get
            {
                // A new lambda is built on each read, but only the first one is stored. The
                // returned task is not awaited.
                Action<object> SignInAction = unused => { _controller?.SignInToAccountAsync(); };
                return _signInCommand ?? (_signInCommand = new DelegateCommand(SignInAction));
            }
        }

        public ICommand ContinueTrialCommand
        {
            get
            {
                Action<object> ContinueTrialAction = usercontrol =>
                {
                    // Closes the window through the shared window close command. The bound
                    // parameter is ignored.
                    IdentityWindowCommands.CloseCommand.Execute(null);
                };
                return _continueTrialCommand ?? (_continueTrialCommand = new DelegateCommand(ContinueTrialAction));
            }
        }

        public IAsyncCommand UnlockCommand
        {
            get
            {
                async Task UnlockAction(CancellationToken unused)
                {
                    // Cleared first, so an attempt that fails or takes no branch leaves the
                    // product marked as locked.
                    IsUnlocked = false;

                    // The comparison ignores case with the invariant culture, so "RESET" also
                    // takes this path.
                    if (String.Equals(Key, "reset", StringComparison.InvariantCultureIgnoreCase))
                    {
                        bool result = _controller != null && _controller.TrialReset();
                        if (result)
                        {
                            Key = String.Empty;
                            KeyTypeIsSingleUser = false;
                            // The current state is set before the initial one, and the explicit
                            // assignment then makes ContinueTrial the initial state even if one
                            // was already recorded.
                            CurrentViewState = ViewState.ContinueTrialViewState;
                            InitialViewState = CurrentViewState;
                            IsUnlocked = true;
                        }
                    }
                    else
                    {
                        // For any other key, the controller's unlock result decides IsUnlocked.
                        IsUnlocked = await _controller?.UnlockProductFromKeyAsync(Key);
                    }
                }

                return _unlockCommand ?? (_unlockCommand = new AsyncCommand(UnlockAction));
            }
        }

        public ICommand RetrieveKeyCommand
        {
            get
            {
                System.Action RetrieveKeyAction = () => { _controller?.SignInToRetrieveKey(); };
                // Retrieving a key is disabled while an unlock is running.
                Func<bool> CanRetrieveKey = () => !UnlockCommand.Execution.IsRunning;
                return _retrieveKeyCommand ?? (_retrieveKeyCommand = new RelayCommand(RetrieveKeyAction, CanRetrieveKey));
            }
        }

        public ICommand LostKeyCommand
        {
            get
            {
                System.Action<object> LostKeyAction = unused => { _callback?.LostKey(); };
                return _lostKeyCommand ?? (_lostKeyCommand = new DelegateCommand(LostKeyAction));
            }
        }

        public ICommand EnterUnlockKeyCommand
        {
            get
            {
                // Passes this view model itself, so the controller can read and update its key and
                // state.
                System.Action<object> EnterUnlockKeyAction = unused => { _controller?.UnlockProductRequest(this); };
                return _enterUnlockKeyCommand ?? (_enterUnlockKeyCommand = new DelegateCommand(EnterUnlockKeyAction));
            }
        }

        public ICommand SignInToUnlockCommand
        {
            get
            {
                // Does the same as SignInCommand but keeps its own cached command instance.
                System.Action<object> SignInToUnlockAction = unused => { _controller?.SignInToAccountAsync(); };
                return _signInToUnlockCommand ?? (_signInToUnlockCommand = new DelegateCommand(SignInToUnlockAction));
            }
        }

        public ICommand SubscribeCommand
        {
            get
            {
                System.Action<object> SubscribeAction = unused => { _callback?.Subscribe(); };
                return _subscribeCommand ?? (_subscribeCommand = new DelegateCommand(SubscribeAction));
            }
        }

        public ICommand SignOutCommand
        {
            get
            {
                System.Action<object> SignOutAction = unused => { _controller?.SignOutOfAccount(true); };
                return _signOutCommand ?? (_signOutCommand = new DelegateCommand(SignOutAction));
            }
        }

        public ICommand ContactUsCommand
        {
            get
            {
                System.Action<object> ContactUsAction = unused => { _callback?.ContactUs(); };
                return _contactUsCommand ?? (_contactUsCommand = new DelegateCommand(ContactUsAction));
            }
        }

        public ICommand FeedbackCommand
        {
            get
            {
                System.Action<object> FeedbackAction = unused => { _callback?.GiveFeedback(); };
                return _feedbackCommand ?? (_feedbackCommand = new DelegateCommand(FeedbackAction));
            }
        }

        /// <summary>
        /// A sign-in that succeeds during registration keeps the window open. In every other state
        /// it allows shutdown.
        /// </summary>
        public bool ShouldShutdownOnSuccessfulSignIn()
        {
            return CurrentViewState != ViewState.RegistrationViewState;
        }
    }
}
