/*
 * Holds the account details shown in the window header: sign-in state, name, email address or
 * sign-in label, and avatar image. Update sets these in one call and clears Loading at the end.
 * The commands check the current state first, so sign-in runs only when signed out and not
 * loading, and sign-out runs only when signed in. ShowLostKey combines its own flag with
 * Registered, so the lost-key link is hidden once registration is true.
 */
using System;
using System.Windows.Input;
using CommonManagedRes;
using Identity.Product.UI.Impl;
using Identity.Product.UI.Interfaces;
using WPFCommonViewModel.ViewModel;
using WPFCommonViewModel.Command;

namespace Identity.Product.UI.ViewModel
{
    public sealed class ProfileViewModel : ViewModelBase
    {
        private readonly IAccountControllerImpl _controller;
        private readonly IProductAction _callback;

        private bool _loading;
        private string _displayName;
        private string _emailAddress;
        private System.Windows.Media.ImageSource _profileImage;
        private bool _signedIn;
        private bool _registered;
        private bool _showLostKeyLink;
        private string _productName;

        private System.Windows.Input.ICommand _signInCommand;
        private System.Windows.Input.ICommand _signOutCommand;
        private System.Windows.Input.ICommand _myAccountCommand;

        /// <summary>
        /// Leaves the controller and callback null, so the commands do nothing.
        /// </summary>
        public ProfileViewModel()
        {
            // Constructor for build to quell error from design viewer.
        }

        public ProfileViewModel(IAccountControllerImpl controller, IProductAction callback)
        {
            _controller = controller;
            _callback = callback;
        }

        /// <summary>
        /// Loading is cleared last, so everything else has been updated before the sign-in command
        /// is allowed again.
        /// </summary>
        public void Update(bool signedin, string displayName, string email, string pictureUrl)
        {
            SignedIn = signedin;
            DisplayName = displayName;
            // When signed out, the address field shows the sign-in label instead of an email
            // address.
            EmailAddress = signedin ? email : IdentityProductSDK.SignInLabel;
            // When signed out, an empty URI is passed, so the helper falls back to the bundled
            // default user image.
            ProfileImage = Helpers.GetImageFromUri(signedin ? pictureUrl : string.Empty, "pack://application:,,,/Identity-UI-Win;component/Images/user.png");
            Loading = false;
        }

        /// <summary>
        /// A plain property with no change notification.
        /// </summary>
        public bool SignInMandatory { get; set; }
        public bool Loading
        {
            get { return _loading; }
            set { SetProperty(ref _loading, value, nameof(Loading)); }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { SetProperty(ref _displayName, value, nameof(DisplayName)); }
        }

        public string EmailAddress
        {
            get { return _emailAddress; }
            set { SetProperty(ref _emailAddress, value, nameof(EmailAddress)); }
        }

        public System.Windows.Media.ImageSource ProfileImage
        {
            get { return _profileImage; }
            set
            {
                // Raises a change on every assignment, even when the same image is set again.
                _profileImage = value;
                OnPropertyChanged(nameof(ProfileImage));
            }
        }

        public bool SignedIn
        {
            get { return _signedIn; }
            set { SetProperty(ref _signedIn, value, nameof(SignedIn)); }
        }

        public bool Registered
        {
            get { return _registered; }
            set
            {
                if (SetProperty(ref _registered, value, nameof(Registered)))
                {
                    // ShowLostKey depends on Registered, so its binding is refreshed too.
                    OnPropertyChanged(nameof(ShowLostKey));
                }
            }
        }

        public bool ShowLostKey
        {
            // Don't show the Lost Key link control on the upper right corner when the purchase is complete.
            get { return !Registered && _showLostKeyLink; }
            // The setter stores the raw flag, but the getter still reports false while Registered
            // is true. For example, a flag of true with Registered true gives false.
            set { SetProperty(ref _showLostKeyLink, value, nameof(ShowLostKey)); }
        }

        public string ProductName
        {
            get { return _productName; }
            set { SetProperty(ref _productName, value, nameof(ProductName)); }
        }

        public ICommand SignInCommand
        {
            get
            {
                System.Action<object> SignInAction = unused =>
                {
                    // A click while signed in or while the profile is still loading does nothing,
                    // so a second sign-in cannot start.
                    if (!SignedIn && !Loading)
                    {
                        _controller?.SignInToAccountAsync();
                    }
                };
                return _signInCommand ?? (_signInCommand = new DelegateCommand(SignInAction));
            }
        }

        public ICommand SignOutCommand
        {
            get
            {
                System.Action<Object> SignOutAction = unused =>
                {
                    // Sign-out runs only when the user is signed in.
                    if (SignedIn)
                    {
                        _controller?.SignOutOfAccount(true);
                    }
                };
                return _signOutCommand ?? (_signOutCommand = new DelegateCommand(SignOutAction));
            }
        }

        public ICommand MyAccountCommand
        {
            get
            {
                System.Action<object> MyAccountAction = unused => { _callback?.ShowMyAccount(); };
                return _myAccountCommand ?? (_myAccountCommand = new DelegateCommand(MyAccountAction));
            }
        }
    }
}
