/*
 * Chooses the snapshot implementation for a given version, so versions up to a fixed cutoff use
 * the original layout.
 */
using System;
using NeverTranslateNS;

namespace Identity.Product.Services.Migration.Snapshots
{
    internal static class SnapshotFactory
    {
        public static ISnapshot GetSnapshot(Version version)
        {
            if (version <= new Version("1.0.8.13".NeverTranslate()))
            {
                return new OriginalSnapshot();
            }

            return new CurrentSnapshot();
        }
    }
}
