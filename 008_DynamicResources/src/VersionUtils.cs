/*
 * Extension that replaces undefined, negative version parts with 0, so 1.2, whose build and
 * revision read as -1, becomes 1.2.0.0.
 */
using System;

namespace DynamicResources
{
    public static class VersionUtils
    {
        public static Version Normalize(this Version version)
        {
            var major = version.Major >= 0 ? version.Major : 0;
            var minor = version.Minor >= 0 ? version.Minor : 0;
            var build = version.Build >= 0 ? version.Build : 0;
            var revision = version.Revision >= 0 ? version.Revision : 0;

            return new Version(major, minor, build, revision);
        }
    }
}
