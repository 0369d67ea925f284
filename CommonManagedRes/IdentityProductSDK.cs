using System.Globalization;
using System.Resources;

namespace CommonManagedRes
{
    public static class IdentityProductSDK
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager("CommonManagedRes.IdentityProductSDK", typeof(IdentityProductSDK).Assembly));

        public static CultureInfo Culture { get; set; }

        public static string UninstallAssistanceLink => ResourceManager.GetString("UninstallAssistanceLink", Culture);
        public static string GetStartedLink => ResourceManager.GetString("GetStartedLink", Culture);
        public static string SubscribeLink => ResourceManager.GetString("SubscribeLink", Culture);
        public static string SignedInAsText => ResourceManager.GetString("SignedInAsText", Culture);
        public static string CancelLink => ResourceManager.GetString("CancelLink", Culture);
        public static string BackLink => ResourceManager.GetString("BackLink", Culture);
        public static string SignInLabel => ResourceManager.GetString("SignInLabel", Culture);
    }
}
