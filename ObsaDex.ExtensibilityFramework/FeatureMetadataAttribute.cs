using System;

namespace ObsaDex.ExtensibilityFramework
{
    /// <summary>Architecture version of the plug-in SDK a package was built against; the host reads it with Cecil.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class FeatureMetadataAttribute : Attribute
    {
        public FeatureMetadataAttribute(string architectureVersion)
        {
        }
    }
}
