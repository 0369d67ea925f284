using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ObsaDex.ExtensibilityFramework.Plugins
{
    /// <summary>Base of a plug-in's main class; the host finds it by this name and exports it through PluginMetadata.</summary>
    [FeatureMetadata("2.2.0.0")]
    public abstract class ObsaDexPlugin : IFeature
    {
        private List<IFeatureModule> _modules;

        public abstract string Name { get; }

        public abstract string Description { get; }

        public virtual bool IsEnabled => true;

        public string PluginId => GetType().GetCustomAttribute<PluginMetadataAttribute>()?.Id;

        protected IAppContextProvider ContextProvider { get; private set; }

        public void Initialize(IAppContextProvider contextProvider)
        {
            ContextProvider = contextProvider;
        }

        public IEnumerable<IFeatureModule> GetModules()
        {
            return _modules ?? (_modules = CreateModules(PluginId).ToList());
        }

        protected abstract IEnumerable<IFeatureModule> CreateModules(string moduleId);
    }
}
