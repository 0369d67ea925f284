namespace SnagitCommonDotNet.About
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Input;
    using System.Windows.Interop;
    using Utilities.MessageBoxes;
    using Utilities;
    using WPFCommonViewModel.Command;
    using WPFCommonViewModel.ViewModel;

    /// <summary>
    /// View model used to supply behavior to the about dialog.
    /// </summary>
    public class AboutDialogViewModel : ViewModelBase, IAboutDialog
    {
        /// <summary>
        /// The controller
        /// </summary>
        private readonly IAboutDialogController _controller;

        /// <summary>
        /// The message box factory
        /// </summary>
        private readonly IMessageBoxFactory _messageBoxFactory;

        /// <summary>
        /// The is registered
        /// </summary>
        private bool _isRegistered;

        /// <summary>
        /// The license information
        /// </summary>
        private string _licenseInfo;

        /// <summary>
        /// The version display
        /// </summary>
        private string _versionDisplay;

        /// <summary>
        /// The copyright display
        /// </summary>
        private string _copyrightDisplay;

        /// <summary>
        /// The organization display
        /// </summary>
        private string _organizationDisplay;

        /// <summary>
        /// The large icon source
        /// </summary>
        private ImageSource _largeIconSource;

        /// <summary>
        /// The logo source
        /// </summary>
        private ImageSource _logoSource;

        /// <summary>
        /// The abbyy credit source
        /// </summary>
        private ImageSource _abbyyCreditSource;

        /// <summary>
        /// The on credits command
        /// </summary>
        private RelayCommand _onCreditsCommand;

        /// <summary>
        /// The on support command
        /// </summary>
        private RelayCommand<Window> _onSupportCommand;

        /// <summary>
        /// The on privacy policy command
        /// </summary>
        private RelayCommand _onPrivacyPolicyCommand;

        /// <summary>
        /// The show about dialog command
        /// </summary>
        private RelayCommand<IntPtr> _showAboutDialogCommand;

        /// <summary>
        /// The on detailed build information command
        /// </summary>
        private RelayCommand<Window> _onDetailedBuildInfoCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutDialogViewModel"/> class.
        /// </summary>
        /// <param name="controller">The about dialog controller.</param>
        /// <param name="messageBoxFactory">The message box factory.</param>
        public AboutDialogViewModel(IAboutDialogController controller, IMessageBoxFactory messageBoxFactory)
        {
            _controller = controller;
            // The factory is used only by the credits command. That command casts it to
            // IMessageBoxFactoryInterop, so the instance passed in must also implement that
            // interface or the command throws InvalidCastException.
            _messageBoxFactory = messageBoxFactory;

            // The controller is called directly here, so a null controller throws during
            // construction. Because the field is readonly, the null-conditional calls in the
            // commands always find it set.
            VersionDisplay = controller.GetVersionString();
            CopyrightDisplay = controller.GetCopyrightString();
        }

        /// <inheritdoc/>
        public void ShowAboutDialog(IntPtr parentHandle)
        {
            // Only this handle-based overload reads the version again. The Window overload shows
            // whatever was read at construction or by an earlier handle-based call.
            VersionDisplay = _controller.GetVersionString();
            UpdateLicenseInformation();
            // A new window is built on each call, and all of them share this view model, so values
            // set here carry over to later openings.
            new AboutDialog{DataContext = this}.ShowDialog(parentHandle);
        }

        /// <summary>
        /// Opens the dialog with a set parent window
        /// </summary>
        /// <param name="parent">Window that launched the about dialog</param>
        public void ShowAboutDialog(Window parent)
        {
            UpdateLicenseInformation();
            new AboutDialog { DataContext = this }.ShowDialog(parent);
        }

        /// <summary>
        /// Update all of the information related to the registration state of the product
        /// </summary>
        private void UpdateLicenseInformation()
        {
            var licenseType = _controller.GetLicenseType();

            Uri uri;
            // The academic branch sets the organization and the academic logo but leaves
            // LicenseInfo untouched, so a value from an earlier call stays. The other branch sets
            // LicenseInfo but never OrganizationDisplay.
            if (licenseType == LicenseType.LicenseAcademic)
            {
                OrganizationDisplay = _controller.GetOrganizationString();
                uri = new Uri("pack://application:,,,/SnagitCommonDotNet;component/Images/SnagItAboutLogo_academic.png");
            }
            else
            {
                // Built anew on each call. The academic entry is never looked up from this branch,
                // and a value outside the four enum members makes the indexer throw
                // KeyNotFoundException.
                var dict = new Dictionary<LicenseType, String>
                {
                    [LicenseType.LicenseSingleUser] = SnagitCommonDotNetRes.Resources.AboutDlgLicensedCopyMessage,
                    [LicenseType.LicenseMultiUser] = SnagitCommonDotNetRes.Resources.AboutMultiUserLicense,
                    [LicenseType.LicenseEval] = SnagitCommonDotNetRes.Resources.AboutUnregisterdVersion,
                    [LicenseType.LicenseAcademic] = null
                };

                // Beta mode replaces the licence-specific text entirely. Example: beta with
                // passive licensing gives the beta text followed by " (SOA)", while a single-user
                // licence with neither gives just the licensed-copy text.
                LicenseInfo = _controller.IsBetaMode()
                    ? SnagitCommonDotNetRes.Resources.AboutBetaVersion
                    : dict[licenseType];

                if (_controller.UsePassiveLicensing())
                {
                    LicenseInfo += " (SOA)";
                }

                uri = new Uri("pack://application:,,,/SnagitCommonDotNet;component/Images/SnagItAboutLogo.png");
            }

            // Checked after both licence branches, so this logo overrides both the academic and
            // the standard one.
            if (_controller.IsDranetroMode())
            {
                uri = new Uri("pack://application:,,,/SnagitCommonDotNet;component/Images/SnagItAboutLogo_Dranetro.png");
            }

            // The image's source must be set between BeginInit and EndInit. The pack URI points
            // into the resources assembly.
            var logo = new BitmapImage();
            logo.BeginInit();
            logo.UriSource = uri;
            logo.EndInit();

            LogoSource = logo;

            // The large icon and the credit image never vary, yet they are built again on every
            // call.
            var largeIconBitmapImage = new BitmapImage();
            largeIconBitmapImage.BeginInit();
            largeIconBitmapImage.UriSource =
                new Uri("pack://application:,,,/SnagitCommonDotNet;component/Images/Snagit_About.png");
            largeIconBitmapImage.EndInit();

            LargeIconSource = largeIconBitmapImage;

            var abbyyCreditBitmapImage = new BitmapImage();
            abbyyCreditBitmapImage.BeginInit();
            abbyyCreditBitmapImage.UriSource =
                new Uri("pack://application:,,,/SnagitCommonDotNet;component/Images/AbbyyCreditImage.png");
            abbyyCreditBitmapImage.EndInit();

            AbbyyCreditSource = abbyyCreditBitmapImage;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is registered.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is registered; otherwise, <c>false</c>.
        /// </value>
        public bool IsRegistered
        {
            get => _isRegistered;
            set => SetProperty(ref _isRegistered, value);
        }

        /// <summary>
        /// Gets or sets the license information.
        /// </summary>
        /// <value>
        /// The license information.
        /// </value>
        public string LicenseInfo
        {
            get => _licenseInfo;
            set => SetProperty(ref _licenseInfo, value);
        }

        /// <summary>
        /// Gets or sets the version display.
        /// </summary>
        /// <value>
        /// The version display.
        /// </value>
        public string VersionDisplay
        {
            get => _versionDisplay;
            set => SetProperty(ref _versionDisplay, value);
        }

        /// <summary>
        /// Gets or sets the copyright display.
        /// </summary>
        /// <value>
        /// The copyright display.
        /// </value>
        public string CopyrightDisplay
        {
            get => _copyrightDisplay;
            set => SetProperty(ref _copyrightDisplay, value);
        }

        /// <summary>
        /// Gets or sets the organization display.
        /// </summary>
        /// <value>
        /// The organization display.
        /// </value>
        public string OrganizationDisplay
        {
            get => _organizationDisplay;
            set => SetProperty(ref _organizationDisplay, value);
        }

        /// <summary>
        /// Gets or sets the large icon source.
        /// </summary>
        /// <value>
        /// The large icon source.
        /// </value>
        public ImageSource LargeIconSource
        {
            get => _largeIconSource;
            set => SetProperty(ref _largeIconSource, value);
        }

        /// <summary>
        /// Gets or sets the logo source.
        /// </summary>
        /// <value>
        /// The logo source.
        /// </value>
        public ImageSource LogoSource
        {
            get => _logoSource;
            set => SetProperty(ref _logoSource, value);
        }

        /// <summary>
        /// Gets or sets the abbyy credit source.
        /// </summary>
        /// <value>
        /// The abbyy credit source.
        /// </value>
        public ImageSource AbbyyCreditSource
        {
            get => _abbyyCreditSource;
            set => SetProperty(ref _abbyyCreditSource, value);
        }

        /// <summary>
        /// Gets the on credits command.
        /// </summary>
        /// <value>
        /// The on credits command.
        /// </value>
        public RelayCommand OnCreditsCommand => _onCreditsCommand ?? (_onCreditsCommand = new RelayCommand(() =>
        {
            ((IMessageBoxFactoryInterop)_messageBoxFactory).ShowMessageBox(MessageBoxType.AboutDialogCredits, false);
        }));

        /// <summary>
        /// Gets the on support command.
        /// </summary>
        /// <value>
        /// The on support command.
        /// </value>
        public RelayCommand<Window> OnSupportCommand => _onSupportCommand ?? (_onSupportCommand = new RelayCommand<Window>(window =>
        {
            // The window passed as the command parameter provides the native handle used as parent
            // for whatever the controller opens. A window whose native window has not been created
            // yet yields a zero handle.
            _controller?.OnSupport (new WindowInteropHelper (window).Handle);
        }));

        /// <summary>
        /// Gets the on privacy policy command.
        /// </summary>
        /// <value>
        /// The on privacy policy command.
        /// </value>
        public RelayCommand OnPrivacyPolicyCommand => _onPrivacyPolicyCommand ?? (_onPrivacyPolicyCommand = new RelayCommand(() =>
        {
            _controller?.OnPrivacyPolicy();
        }));

        /// <summary>
        /// Gets the show about dialog command.
        /// </summary>
        /// <value>
        /// The show about dialog command.
        /// </value>
        public RelayCommand<IntPtr> ShowAboutDialogCommand => _showAboutDialogCommand ?? (_showAboutDialogCommand = new RelayCommand<IntPtr>(ShowAboutDialog));

        /// <summary>
        /// Gets the on detailed build information command.
        /// </summary>
        /// <value>
        /// The on detailed build information command.
        /// </value>
        public RelayCommand<Window> OnDetailedBuildInfoCommand => 
            _onDetailedBuildInfoCommand ?? 
            (_onDetailedBuildInfoCommand = new RelayCommand<Window>(window =>
            {
                // Detailed build information opens only when Ctrl and Shift, on either side, are
                // both held at the moment the command runs; otherwise the command does nothing.
                // The key state is read when the command executes.
                var ctrlModifierHeld = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
                if (ctrlModifierHeld)
                {
                    var shiftModifierHeld = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
                    if (shiftModifierHeld)
                    {
                        _controller?.OnDetailedBuildInfo(new WindowInteropHelper(window).Handle);
                    }
                }
            }));
    }
}
