/*
 * Exposes the sign-in control that is currently live through a static property, so other code can
 * push profile state into it. Its data context must be a ProfileViewModel, which the update
 * methods then forward to.
 */
using System.Windows;
using Identity.Product.UI.ViewModel;

namespace Identity.Product.UI.Controls
{
    /// <summary>
    /// Interaction logic for SignInControl.xaml
    /// </summary>
    public partial class SignInControl
    {
        public SignInControl()
        {
            InitializeComponent();

            // The static reference always points to the instance constructed or loaded most
            // recently.
            GlobalSignInControl = this;
            Unloaded += SignInControl_Unloaded;
            Loaded += SignInControl_Loaded;
        }

        private void SignInControl_Loaded(object sender, RoutedEventArgs e)
        {
            GlobalSignInControl = this;
            // Removing the handler before adding it keeps one subscription across repeated load
            // and unload cycles.
            Unloaded -= SignInControl_Unloaded;
            Unloaded += SignInControl_Unloaded;
        }

        private void SignInControl_Unloaded(object sender, RoutedEventArgs e)
        {
            Unloaded -= SignInControl_Unloaded;
            // Another instance may have been loaded since, so the static reference is cleared only
            // if it still points to this one.
            if (GlobalSignInControl == this)
                GlobalSignInControl = null;
        }

        public static SignInControl GlobalSignInControl { get; set; }

        public void BeginUpdate()
        {
            ViewModel.Loading = true;
        }

        public void Update(bool signedin, string displayName, string email, string pictureUrl)
        {
            ViewModel.Update(signedin, displayName, email, pictureUrl);
        }

        public void SetRegisteredUser(bool registered)
        {
            ViewModel.Registered = registered;
        }

        /// <summary>
        /// This cast throws if the DataContext is not a ProfileViewModel.
        /// </summary>
        private ProfileViewModel ViewModel => (ProfileViewModel) DataContext;
    }
}
