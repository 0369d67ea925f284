using System;
using System.ComponentModel.Composition;

namespace ObsaDex.ExtensibilityFramework.Plugins
{
    /// <summary>Names a plug-in and exports its main class to the host as an IFeature.</summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class PluginMetadataAttribute : ExportAttribute
    {
        public PluginMetadataAttribute(string id, string CompatibleProductVersion = null)
            : base(typeof(IFeature))
        {
            Id = id;
        }

        public string Id { get; }
    }
}
