using System.Resources;

namespace CommonManagedRes
{
    public static class WPFCommonControls
    {
        private static ResourceManager _resourceManager;

        private static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager("CommonManagedRes.WPFCommonControls", typeof(WPFCommonControls).Assembly));

        public static string CrossPlatformFileSafeValidationRuleWarning => ResourceManager.GetString("CrossPlatformFileSafeValidationRuleWarning");
        public static string HexColorAlphaValidationRuleText => ResourceManager.GetString("HexColorAlphaValidationRuleText");
        public static string HexColorValidationRuleText => ResourceManager.GetString("HexColorValidationRuleText");
        public static string KeyValidationRuleText => ResourceManager.GetString("KeyValidationRuleText");
        public static string MinMaxValidationRuleText => ResourceManager.GetString("MinMaxValidationRuleText");
        public static string MinValidationRuleText => ResourceManager.GetString("MinValidationRuleText");
        public static string MaxValidationRuleText => ResourceManager.GetString("MaxValidationRuleText");
    }
}
