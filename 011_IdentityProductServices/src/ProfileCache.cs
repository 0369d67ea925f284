/*
 * Saves and restores a UserProfile in a cache file kept per Windows account and per assembly
 * version. The file is named with the sanitized account name, a dot, and the executing assembly's
 * version. Write and Restore build that path under the product's ProfileCacheFolder, while WriteAs
 * and RestoreFrom take an explicit path. If the file is missing and the product allows it,
 * restoring falls back to MigrationTool over the same folder. ParseVersion reverses the naming and
 * pulls the version back out of a filename.
 */
namespace Identity.Product.Services
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Security.Principal;
    using System.Text.RegularExpressions;
    using Impl;
    using Migration;
    using Model;
    using NeverTranslateNS;
    using ObsaDex.Logging;

    public static class ProfileCache
    {
        public static void Write(UserProfile data, ProductData product)
        {
            var filename = Path.Combine(product.ProfileCacheFolder, GetCacheFilename());
            HelpersImpl.CacheUserProfile(data, filename);
        }

        public static void WriteAs(UserProfile data, string filename)
        {
            HelpersImpl.CacheUserProfile(data, filename);
        }

        public static void Restore(UserProfile data, ProductData product)
        {
            var filename = Path.Combine(product.ProfileCacheFolder, GetCacheFilename());
            RestoreFrom(filename, data, product);
        }

        /// <summary>
        /// If the file is absent and product is null or AllowCacheMigration is not true, nothing
        /// happens and data keeps its current values.
        /// </summary>
        public static void RestoreFrom(string filename, UserProfile data, ProductData product)
        {
            if (File.Exists(filename))
            {
                HelpersImpl.RestoreUserProfileFromCache(data, filename);
            }
            else
            {
                if (product?.AllowCacheMigration == true)
                {
                    Log.Info(string.Format("Cache file not found at {0}", filename).NeverTranslate());
                    // MigrationTool receives the folder of the requested file, not the file
                    // itself.
                    var migrationTool = new MigrationTool(product, Path.GetDirectoryName(filename));
                    migrationTool.Execute(data);
                }
            }
        }

        public static bool ParseVersion(string path, out Version version, string cacheFilenamePrefix = null)
        {
            version = null;
            var filename = Path.GetFileName(path);

            if (string.IsNullOrEmpty(filename))
            {
                return false;
            }

            // Example: with prefix "DOMAIN.user.", the name "DOMAIN.user.1.2.3.4" matches and
            // gives 1.2.3.4. "DOMAIN.user.1.2.3" fails, because exactly four numeric parts are
            // required.
            var regex = new Regex("^".NeverTranslate()
                                  + Regex.Escape(cacheFilenamePrefix ?? GetCacheFilenamePrefix())
                                  + "(?<ver>\\d+(\\.\\d+){3})$".NeverTranslate());
            var matches = regex.Matches(filename);
            // The ^ and $ anchors allow at most one match; on no match, version stays null.
            if (matches.Count == 1)
            {
                version = new Version(matches[0].Groups["ver".NeverTranslate()].Value);
                return true;
            }

            return false;
        }

        public static string GetCacheFilenamePrefix()
        {
            return SanitizeForFilename(WindowsIdentity.GetCurrent().Name) + ".".NeverTranslate();
        }

        public static string SanitizeForFilename(string input)
        {
            // All invalid filename characters are escaped into one character class, and each
            // occurrence is replaced by a dot.
            var unwantedRegex = new Regex($"[{Regex.Escape(new string(Path.GetInvalidFileNameChars()))}]");
            return unwantedRegex.Replace(input, ".");
        }

        public static Version GetCacheFilenameVersion()
        {
            // The name is tied to the assembly version, so each build writes and first looks for
            // its own cache file.
            return Assembly.GetExecutingAssembly().GetName().Version;
        }

        private static string GetCacheFilename()
        {
            return $"{GetCacheFilenamePrefix()}{GetCacheFilenameVersion()}".NeverTranslate();
        }
    }
}
