/*
 * Chooses the window's starting view once the window has loaded, but only while the view model
 * still reports InvalidViewState, so a state set earlier is kept.
 */
using System.Windows;
using System.Windows.Interactivity;
using Identity.Product.UI.Utils;
using Identity.Product.UI.ViewModel;

namespace Identity.Product.UI.AttachedBehaviors
{
    internal class InitialViewStateBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.Loaded += OnWindowLoaded;
        }

        private IdentityViewModel ViewModel
        {
            get { return (IdentityViewModel)AssociatedObject.DataContext; }
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel.CurrentViewState != IdentityViewModel.ViewState.InvalidViewState)
                return;

            // True when there is no key or the key is not registered. An expired trial then shows
            // TrialEndedViewState for an extended trial, else ExpiredViewState. An unexpired trial
            // shows WelcomeViewState when sign-in is mandatory, else ContinueTrialViewState. With
            // a registered key the state is left unchanged.
            var requiresPurchase = !ViewModel.HasKey || ViewModel.HasKey && !ViewModel.KeyRegistered;

            if (ViewModel.PurchaseVm.TrialExpired && requiresPurchase)
            {
                ViewModel.CurrentViewState = ViewModel.PurchaseVm.IsExtendedTrial
                    ? IdentityViewModel.ViewState.TrialEndedViewState
                    : IdentityViewModel.ViewState.ExpiredViewState;
            }
            else if (requiresPurchase)
            {
                ViewModel.CurrentViewState = ViewModel.ProfileVm.SignInMandatory ?
                    IdentityViewModel.ViewState.WelcomeViewState :
                    IdentityViewModel.ViewState.ContinueTrialViewState;
            }
        }
    }

}
