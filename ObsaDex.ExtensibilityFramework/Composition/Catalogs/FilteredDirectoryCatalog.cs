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
                _catalog.Catalogs.Add(LoadableParts(file));
            }
        }

        // A plug-in whose UI types can't load here (no WPF on Mono) still offers its exported types that can.
        private static ComposablePartCatalog LoadableParts(string file)
        {
            var assembly = System.Reflection.Assembly.LoadFrom(file);
            try
            {
                assembly.GetTypes();
                return new AssemblyCatalog(assembly);
            }
            catch (System.Reflection.ReflectionTypeLoadException e)
            {
                return new TypeCatalog(e.Types.Where(x => x != null && x.IsDefined(typeof(System.ComponentModel.Composition.ExportAttribute), false)));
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
