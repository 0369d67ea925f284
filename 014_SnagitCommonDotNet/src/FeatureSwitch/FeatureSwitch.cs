using System;

namespace SnagitCommonDotNet.FeatureSwitch
{
    /// <summary>
    ///     Marks an enum member as an allowed feature switch.
    /// </summary>
    public class FeatureSwitchAttribute : Attribute
    {
        /// <summary>Gets or sets the human readable name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets a value indicating whether [restart required].</summary>
        public bool RestartRequired { get; set; }

        /// <summary>Gets or sets the help text.</summary>
        public string HelpText { get; set; }
    }

    /// <summary>This class contains constants related to feature switches</summary>
    public static class FeatureSwitchConstants
    {
        /// <summary>Gets the feature name.</summary>
        /// <param name="feature">The feature.</param>
        /// <returns>Feature name</returns>
        public static string GetFeatureName(this SwitchedFeature feature)
        {
            return GetFeatureAttribute(feature)?.Name ?? feature.ToString();
        }

        /// <summary> The get restart required. </summary>
        /// <param name="feature"> The feature. </param>
        /// <returns> A bool indicating if restart required </returns>
        public static bool GetRestartRequired(this SwitchedFeature feature)
        {
            return GetFeatureAttribute(feature)?.RestartRequired ?? false;
        }

        /// <summary>Gets the help text.</summary>
        /// <param name="feature">The feature. (required)</param>
        /// <returns>The help text.</returns>
        public static string GetHelpText(this SwitchedFeature feature)
        {
            return GetFeatureAttribute(feature)?.HelpText;
        }

        private static FeatureSwitchAttribute GetFeatureAttribute(SwitchedFeature feature)
        {
            if (!(feature.GetType().GetField(feature.ToString()).GetCustomAttributes(typeof(FeatureSwitchAttribute), false) is
                FeatureSwitchAttribute[] featureAttribute)) return null;
            if (featureAttribute.Length == 1)
            {
                return featureAttribute[0];
            }

            return null;
        }
    }
}
