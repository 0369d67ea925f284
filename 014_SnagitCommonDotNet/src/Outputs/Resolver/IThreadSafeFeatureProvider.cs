/*
 * Collects features and hands out their modules by type. AddFeatures adds features, GetModules<T>
 * returns a read-only list of modules of type T, and ModulesAdded reports additions through
 * ModulesAddedEventArgs.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ObsaDex.ExtensibilityFramework;

namespace SnagitCommonDotNet.Outputs.Resolver
{
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Been here many a time.")]
    public interface IThreadSafeFeatureProvider
    {
        void AddFeatures(IEnumerable<IFeature> features);
        IReadOnlyList<T> GetModules<T>() where T : IFeatureModule;
        event System.EventHandler<ModulesAddedEventArgs> ModulesAdded;
    }
}
