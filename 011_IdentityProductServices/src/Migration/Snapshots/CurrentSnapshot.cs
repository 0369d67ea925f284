/*
 * Handles caches already in the current format by restoring the profile straight from the file,
 * with no field mapping.
 */
namespace Identity.Product.Services.Migration.Snapshots
{
    using Model;
    using Impl;

    class CurrentSnapshot : ISnapshot
    {
        public void Execute(string cacheFilename, UserProfile profile)
        {
            HelpersImpl.RestoreUserProfileFromCache(profile, cacheFilename);
        }
    }
}
