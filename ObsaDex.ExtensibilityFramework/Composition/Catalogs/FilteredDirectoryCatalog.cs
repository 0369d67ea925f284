using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;

namespace ObsaDex.ExtensibilityFramework.Composition.Catalogs
{
    public interface ICatalogFilter
    {
        IEnumerable<string> FilterFiles(IEnumerable<string> filePaths);
    }

    /// <summary>A catalog of the assemblies in one directory that the filter lets through.</summary>
    public class FilteredDirectoryCatalog : ComposablePartCatalog
    {
        private readonly AggregateCatalog _catalog = new AggregateCatalog();

        public FilteredDirectoryCatalog(string directory, ICatalogFilter filter)
        {
            var files = Directory.Exists(directory) ? Directory.GetFiles(directory, "*.dll") : new string[0];
            foreach (var file in filter.FilterFiles(files).Where(File.Exists))
            {
                _catalog.Catalogs.Add(new AssemblyCatalog(file));
            }
        }

        public override IQueryable<ComposablePartDefinition> Parts => _catalog.Parts;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _catalog.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
