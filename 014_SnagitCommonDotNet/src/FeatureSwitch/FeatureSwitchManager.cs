namespace SnagitCommonDotNet.FeatureSwitch
{
    /// <summary>
    ///     API to check and update features in the FeatureSwitch
    /// </summary>
    public class FeatureSwitchManager : IFeatureSwitch
    {
        private static FeatureSwitchManager _instance;
        private readonly IFeatureSwitchController _controller;

        /// <summary>
        ///     This is the singleton accessor.
        /// </summary>
        /// <returns>The instance.</returns>
        public static FeatureSwitchManager Instance()
        {
            return _instance ?? ObsaDex.DependencyInjection.Dependency.DependencyContainer?.Resolve<IFeatureSwitch>() as FeatureSwitchManager;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureSwitchManager"/> class.
        /// </summary>
        /// <param name="controller">The service injected controller</param>
        public FeatureSwitchManager(IFeatureSwitchController controller)
        {
            _instance = this;
            _controller = controller;
        }

        /// <summary>
        /// Checks whether a feature is enabled
        /// </summary>
        /// <param name="feature">The feature to check</param>
        /// <returns>True if enabled, false if not</returns>
        public virtual bool IsFeatureEnabled(SwitchedFeature feature)
        {
            return _controller.IsFeatureEnabled(FeatureSwitchConstants.GetFeatureName(feature));
        }

        /// <summary>
        ///     Sets whether the feature is enabled.
        /// </summary>
        /// <param name="feature">The feature</param>
        /// <param name="enabled">True to enable the feature, false to disable it</param>
        public void SetFeatureSwitchEnabled(SwitchedFeature feature, bool enabled)
        {
            _controller.SetFeatureSwitchEnabled(FeatureSwitchConstants.GetFeatureName(feature), enabled);
        }
    }
}
