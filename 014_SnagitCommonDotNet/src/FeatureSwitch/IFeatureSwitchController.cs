namespace SnagitCommonDotNet.FeatureSwitch
{
    /// <summary>
    /// Manages enabling and disabling of feature switches
    /// </summary>
    public interface IFeatureSwitchController
    {
        /// <summary>
        /// Whether the feature at the name is enabled or disabled
        /// </summary>
        /// <param name="featureName">The feature to check whether it is enabled or disabled</param>
        /// <returns>True, when the feature is on, otherwise false</returns>
        bool IsFeatureEnabled(string featureName);

        /// <summary>
        /// Toggles whether the feature switch is on or off, based on a boolean
        /// </summary>
        /// <param name="featureName">The name of the feature</param>
        /// <param name="enabled">True when the feature should be enabled, false otherwise</param>
        void SetFeatureSwitchEnabled(string featureName, bool enabled);
    }
}
