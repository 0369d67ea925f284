/*
 * Uses MEF to load the IFeature exports from one plugin directory. The catalog is narrowed by
 * PluginFilter to the plugin's main DLL, and composing this object fills the import field from
 * that catalog.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;

using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Composition.Catalogs;

namespace SnagitCommonDotNet.Outputs.Resolver
{
    internal sealed class MefWrapper
    {
        #region Private Fields
        /// <summary>
        /// Filled by ComposeParts; null until a composition has run.
        /// </summary>
        [ImportMany(typeof(IFeature))]
        private IEnumerable<IFeature> _features;
        #endregion Private Fields

        #region Public Methods
        public IEnumerable<IFeature> ResolveFeaturesInDirectory(string directory)
        {
            using (var catalog = new FilteredDirectoryCatalog(directory, new PluginFilter()))
            using (var compositionContainer = new CompositionContainer(catalog))
            {
                compositionContainer.ComposeParts(this);
                // Falls back to an empty list so callers never get null.
                return _features ?? new List<IFeature>();
            }
        }
        #endregion Public Methods
    }

    /// <summary>Filters assemblies looking for our plugin's main dll.</summary>
    internal sealed class PluginFilter : ICatalogFilter
    {
        #region Public Methods
        public IEnumerable<string> FilterFiles(IEnumerable<string> filePaths)
        {
            try
            {
                var metadata = new Utilities.PluginMetadataReader(filePaths);
                var path = metadata.GetMainPluginDllPath();
                return new[] { path };
            }
            catch
            {
                // A failure while reading the metadata leaves the catalog with no files, so the
                // directory yields no features instead of an error.
                return new List<string>();
            }
        }

        #endregion Public Methods
    }
}
