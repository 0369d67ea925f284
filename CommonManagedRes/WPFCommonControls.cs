using System.Globalization;
using System.Resources;

namespace CommonManagedRes
{
    public static class WPFCommonControls
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager("CommonManagedRes.WPFCommonControls", typeof(WPFCommonControls).Assembly));

        public static CultureInfo Culture { get; set; }

        public static string CrossPlatformFileSafeValidationRuleWarning => ResourceManager.GetString("CrossPlatformFileSafeValidationRuleWarning", Culture);
        public static string HexColorAlphaValidationRuleText => ResourceManager.GetString("HexColorAlphaValidationRuleText", Culture);
        public static string HexColorValidationRuleText => ResourceManager.GetString("HexColorValidationRuleText", Culture);
        public static string KeyValidationRuleText => ResourceManager.GetString("KeyValidationRuleText", Culture);
        public static string MinMaxValidationRuleText => ResourceManager.GetString("MinMaxValidationRuleText", Culture);
        public static string MinValidationRuleText => ResourceManager.GetString("MinValidationRuleText", Culture);
        public static string MaxValidationRuleText => ResourceManager.GetString("MaxValidationRuleText", Culture);
    }
}
