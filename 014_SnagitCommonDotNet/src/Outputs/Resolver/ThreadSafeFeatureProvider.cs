/*
 * Keeps the loaded plugin features and hands out their modules by type, with a lock guarding the
 * feature list so it can be filled and read from different threads. Each new feature is
 * initialized with one shared app context before it joins the list, and ModulesAdded then
 * announces the modules of that batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ObsaDex.ExtensibilityFramework;

namespace SnagitCommonDotNet.Outputs.Resolver
{
    public sealed class ThreadSafeFeatureProvider : IThreadSafeFeatureProvider
    {
        #region Private Fields
        private readonly IAppContextProvider _appContextProvider;
        private readonly List<IFeature> _features = new List<IFeature>();
        private readonly object _featureLock = new object();
        #endregion Private Fields

        #region Public Constructors
        public ThreadSafeFeatureProvider(
            ObsaDex.ExtensibilityFramework.Plugins.IPluginContext pluginContext,
            ObsaDex.ExtensibilityFramework.Plugins.ISignInContext<ObsaDex.ExtensibilityFramework.Plugins.OAuthAuthenticationInfo> signInContext)
        {
            // One context provider, holding the plugin and sign-in contexts, is shared by every
            // feature this instance initializes.
            var appContextProvider = new ObsaDex.ExtensibilityFramework.Composition.AppContextProvider();
            appContextProvider.Add<ObsaDex.ExtensibilityFramework.Plugins.IPluginContext>(pluginContext);
            appContextProvider.Add<ObsaDex.ExtensibilityFramework.Plugins.ISignInContext<ObsaDex.ExtensibilityFramework.Plugins.OAuthAuthenticationInfo>>(signInContext);
            _appContextProvider = appContextProvider;
        }
        #endregion Public Constructors

        #region Public Events
        public event EventHandler<ModulesAddedEventArgs> ModulesAdded;
        #endregion Public Events

        #region Public Methods
        public void AddFeatures(IEnumerable<IFeature> features)
        {
            // Listed once because the features are walked twice, here and for the module list
            // below.
            var featureList = features.ToList();
            foreach (var feature in featureList)
            {
                // Initialize runs outside the lock, and each feature is added only after it, so
                // readers never see an uninitialized one.
                feature.Initialize(_appContextProvider);
                lock (_featureLock)
                {
                    _features.Add(feature);
                }
            }

            // Unlike GetModules<T>, this takes modules from every feature in the batch, enabled or
            // not; an empty batch still raises the event with an empty list.
            var modules = featureList.SelectMany(x => x.GetModules()).ToList();
            ModulesAdded?.Invoke(this, new ModulesAddedEventArgs(modules));
        }

        public IReadOnlyList<T> GetModules<T>() where T : IFeatureModule
        {
            var modules = new List<T>();
            lock (_featureLock)
            {
                foreach (var feature in _features)
                {
                    if (feature.IsEnabled)
                    {
                        modules.AddRange(feature.GetModules().OfType<T>());
                    }
                }
            }

            // A new list built under the lock, so callers can walk it without holding the lock.
            return modules;
        }
        #endregion Public Methods
    }
}
