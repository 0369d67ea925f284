/*
 * Watches the attached IdentityWindow's Closing event and, when a loaded modal window with an
 * IdentityViewModel closes, may rewrite its ModalResult to Refused, so the caller sees a refusal
 * instead of a plain cancel or close. The close itself is never cancelled; only the result
 * changes, and any exception is logged and swallowed.
 */
namespace Identity.Product.UI.AttachedBehaviors
{
    using System;
    using System.ComponentModel;
    using System.Windows.Interactivity;
    using System.Windows.Interop;

    using Identity.Product.UI.Interfaces;
    using Identity.Product.UI.Utils;
    using Identity.Product.UI.ViewModel;
    using Identity.Product.UI.Windows;

    using ObsaDex.Logging;

    /// <summary>
    /// A behavior to watch for window close attempts
    /// </summary>
    internal class WindowCloseBehavior : Behavior<IdentityWindow>
    {
        /// <summary>
        /// OnAttached called by Framework when behavior is attached
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            this.Window.Closing += OnWindowClosing;
        }

        private IdentityWindow Window => this.AssociatedObject;

        /// <summary>
        /// A DataContext of another type makes this cast throw, and the handler's catch logs it; a
        /// null DataContext gives null and skips every check.
        /// </summary>
        private IdentityViewModel ViewModel => (IdentityViewModel)this.Window.DataContext;

        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification="We want to fail safe in this instance and not crash the app.")]
        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            try
            {
                // Only execute if user is performing close action and if window is modal
                if (this.Window.IsLoaded && ComponentDispatcher.IsThreadModal && this.ViewModel != null)
                {
                    // With an expired trial and no original key, a Cancel result (such as from
                    // clicking [X]) becomes Refused.
                    if (this.ViewModel.PurchaseVm.TrialExpired && string.IsNullOrEmpty(this.ViewModel.OriginalKey) && this.Window.ModalResult == Outcome.Canceled)
                    {
                        this.Window.ModalResult = Outcome.Refused;
                    }
                    else if (Connection.Available() || this.ViewModel.ProfileVm.SignInMandatory)
                    {
                        // This is reached only when Connection.Available() is true or sign-in is
                        // mandatory, and it also needs the user to be neither unlocked nor signed
                        // in.
                        if (!this.ViewModel.IsUnlocked && !this.ViewModel.SignedIn)
                        {
                            if ((this.ViewModel.SignedIn) || (this.ViewModel.ProfileVm.SignInMandatory && this.Window.ModalResult != Outcome.Closed))
                            {
                                // An Error result is kept, so errors are never reported as
                                // refusals.
                                if (this.Window.ModalResult != Outcome.Error)
                                {
                                    this.Window.ModalResult = Outcome.Refused;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }
    }
}
