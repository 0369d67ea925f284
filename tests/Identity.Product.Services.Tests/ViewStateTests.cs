using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using AccountController;
using Identity.Product.Services.Model;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.ViewModel;
using Xunit;
using ViewState = Identity.Product.UI.ViewModel.IdentityViewModel.ViewState;

namespace Identity.Product.Services.Tests
{
    // The host's side as the identity view model reaches it: its licence check refuses keys, and it records what it was asked.
    internal sealed class RecordingHost : IContentProvider, IUserAction, ITrialManager, IUnlocker
    {
        public readonly List<string> Calls = new List<string>();
        public Uri Cloud = new Uri("http://127.0.0.1:1/");

        public IContent GetContent(ContentType contentType) => new ContentViewModel { Headline = contentType.ToString() };
        public Uri GetHelpLink(AssistanceType linkType) => new Uri(Cloud, "help");
        public Uri GetSignInLink(bool isTrial) => new Uri(Cloud, "authorize");
        public Uri GetSignOutLink() => new Uri(Cloud, "signout");
        public Uri GetRedirectLink() => new Uri(Cloud, "signin-complete");
        public Uri GetSignOutRedirectLink() => new Uri(Cloud, "signout-complete");
        public Uri GetUpgradeCenterLink() => new Uri(Cloud, "upgrade");
        public Uri GetPreviousVersionDownloadLink() => new Uri(Cloud, "previous");
        public void Purchase() => Calls.Add("Purchase");
        public void ShowMyAccount() => Calls.Add("ShowMyAccount");
        public void LostKey() => Calls.Add("LostKey");
        public void Subscribe() => Calls.Add("Subscribe");
        public void ContactUs() => Calls.Add("ContactUs");
        public void GiveFeedback() => Calls.Add("GiveFeedback");
        public bool ExtendTrial() { Calls.Add("ExtendTrial"); return false; }
        public bool TrialReset() { Calls.Add("TrialReset"); return true; }
        public void OnTrialWelcomeComplete() => Calls.Add("OnTrialWelcomeComplete");
        public bool UnlockThreadSafe(string key, UnlockContext unlockContext) { Calls.Add($"Unlock {key} {unlockContext}"); return false; }
    }

    public class ViewStateTests
    {
        private readonly RecordingHost _host = new RecordingHost();

        static ViewStateTests()
        {
            // Mono fails the first load of ContentViewModel (its image field is a WPF type); the paths below never touch it.
            try
            {
                new IdentityViewModel().CurrentViewState = ViewState.WelcomeViewState;
            }
            catch (TypeLoadException)
            {
            }
        }

        private IdentityViewModel ViewModel()
        {
            var product = new ProductData { Name = "ObsaDex", ProfileCacheFolder = Path.Combine(Path.GetTempPath(), "idvm-" + Guid.NewGuid().ToString("N")) };
            return new IdentityAccountController(product, _host, _host, _host, _host).CreateViewModel();
        }

        [Theory]
        [InlineData(false, ViewState.ExpiredViewState)]
        [InlineData(true, ViewState.TrialEndedViewState)]
        public void EnteringAKeyAfterTheTrialExpiredKeepsTheExpiredViewBehind(bool extended, ViewState endView)
        {
            var vm = ViewModel();
            vm.PurchaseVm.TrialExpired = true;
            vm.PurchaseVm.IsExtendedTrial = extended;
            vm.CurrentViewState = ViewState.WelcomeViewState;

            vm.EnterUnlockKeyCommand.Execute(null);

            Assert.Equal(ViewState.EnterKeyViewState, vm.CurrentViewState);
            Assert.Equal(endView, vm.InitialViewState);
            Assert.Equal(endView, vm.PriorViewState);
        }

        [Fact]
        public void AnUnexpiredTrialKeepsTheViewItStartedIn()
        {
            var vm = ViewModel();
            vm.CurrentViewState = ViewState.ContinueTrialViewState;
            vm.CurrentViewState = ViewState.EnterKeyViewState;
            Assert.Equal(ViewState.ContinueTrialViewState, vm.InitialViewState);
            Assert.Equal(ViewState.ContinueTrialViewState, vm.PriorViewState);
        }

        [Fact]
        public async Task AKeyGoesToTheHostWhichRefusesIt()
        {
            var vm = ViewModel();
            vm.Key = "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY";

            await vm.UnlockCommand.ExecuteAsync(null);

            Assert.False(vm.IsUnlocked);
            Assert.Equal(new[] { "Unlock ABCDE-FGHIJ-KLMNO-PQRST-UVWXY UserInitiated" }, _host.Calls);
        }

        [Theory]
        [InlineData(0, true, true)]
        [InlineData(2, true, false)]
        [InlineData(0, false, false)]
        public async Task ResetReachesTheHostOnlyWhenTheExtendedTrialHasRunOut(int daysRemaining, bool extended, bool reset)
        {
            var vm = ViewModel();
            vm.CurrentViewState = ViewState.EnterKeyViewState;
            vm.PurchaseVm.DaysRemaining = daysRemaining;
            vm.PurchaseVm.IsExtendedTrial = extended;
            vm.Key = "RESET";

            await vm.UnlockCommand.ExecuteAsync(null);

            Assert.Equal(reset, _host.Calls.Contains("TrialReset"));
            Assert.Equal(reset, vm.IsUnlocked);
            Assert.Equal(reset ? ViewState.ContinueTrialViewState : ViewState.EnterKeyViewState, vm.CurrentViewState);
            Assert.DoesNotContain(_host.Calls, c => c.StartsWith("Unlock"));
        }
    }
}
