namespace SnagitCommonDotNet.FeatureSwitch
{
    public interface IFeatureSwitch
    {
        bool IsFeatureEnabled(SwitchedFeature feature);

        void SetFeatureSwitchEnabled(SwitchedFeature feature, bool enabled);
    }
}
