// Stand-in for the host program's side of the identity windows: its content, its user actions,
// its trial manager and its unlocker. Plain: the unlocker's licence check refuses every key, and the
// trial cannot be extended or reset here. Commands: identity-signin <email> <password>, identity-unlock <key>, identity-signout.
using System;
using System.IO;
using AccountController;
using Identity.Product.Services.Model;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.ViewModel;
using StandInBrowser;

namespace Host
{
    internal sealed class HostIdentity : IContentProvider, IUserAction, ITrialManager, IUnlocker
    {
        private readonly Uri _cloud;

        public HostIdentity(Uri cloud)
        {
            _cloud = cloud;
        }

        public IContent GetContent(ContentType contentType) => new ContentViewModel { Headline = contentType.ToString(), BodyText = string.Empty };

        public Uri GetHelpLink(AssistanceType linkType) => new Uri(_cloud, "help/" + linkType);

        public Uri GetSignInLink(bool isTrial) => new Uri(_cloud, "authorize");

        public Uri GetSignOutLink() => new Uri(_cloud, "signout");

        public Uri GetRedirectLink() => new Uri(_cloud, "signin-complete");

        public Uri GetSignOutRedirectLink() => new Uri(_cloud, "signout-complete");

        public Uri GetUpgradeCenterLink() => new Uri(_cloud, "upgrade");

        public Uri GetPreviousVersionDownloadLink() => new Uri(_cloud, "previous-version");

        public void Purchase() => Console.WriteLine("host: purchase");

        public void ShowMyAccount() => Console.WriteLine("host: my account");

        public void LostKey() => Console.WriteLine("host: lost key");

        public void Subscribe() => Console.WriteLine("host: subscribe");

        public void ContactUs() => Console.WriteLine("host: contact us");

        public void GiveFeedback() => Console.WriteLine("host: feedback");

        public bool ExtendTrial() => false;

        public bool TrialReset() => false;

        public void OnTrialWelcomeComplete()
        {
        }

        public bool UnlockThreadSafe(string key, UnlockContext unlockContext)
        {
            Console.WriteLine($"host: unlock ({unlockContext}) refused: no licence check here accepts a key");
            return false;
        }
    }

    internal static partial class Program
    {
        private static IdentityAccountController IdentityController(out FollowingBrowser browser)
        {
            var cloud = new Uri(Environment.GetEnvironmentVariable("OBSADEX_CLOUD_URL") ?? "http://127.0.0.1:5080/");
            Settings.LocalServer = cloud;
            var product = new ProductData
            {
                Name = "ObsaDex",
                ProfileCacheFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ObsaDex", "Identity"),
                Credentials = new OAuth2Credentials { ClientIdentifier = "obsadex-desktop" }
            };
            product.SurveysWanted.Add("trial");
            var host = new HostIdentity(cloud);
            browser = new FollowingBrowser();
            return new IdentityAccountController(product, host, host, host, host, browser);
        }

        private static int IdentitySignIn(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: Host identity-signin <email> <password>   (the account the person at the browser signs in with)");
                return 2;
            }

            var controller = IdentityController(out var browser);
            browser.Email = args[1];
            browser.Password = args[2];
            controller.SignInToAccountAsync();
            var ok = controller.LastSignIn.Result;
            Console.WriteLine(ok ? $"signed in: {controller.Profile.User.DisplayName} <{controller.Profile.User.EmailAddress}> id {controller.Profile.Token.ObsaDexId}" : "sign-in failed");
            return ok ? 0 : 1;
        }

        private static int IdentityUnlock(string[] args)
        {
            var controller = IdentityController(out _);
            var ok = controller.UnlockProductFromKeyAsync(args.Length > 1 ? args[1] : string.Empty).Result;
            Console.WriteLine(ok ? "unlocked" : "not unlocked");
            return ok ? 0 : 1;
        }

        private static int IdentitySignOut(string[] args)
        {
            var controller = IdentityController(out _);
            var ok = controller.SignOutOfAccount(false);
            Console.WriteLine(ok ? "signed out" : "not signed in");
            return 0;
        }
    }
}
