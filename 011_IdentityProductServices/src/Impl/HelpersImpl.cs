namespace Identity.Product.Services.Impl
{
    using System;
    using System.IO;
    using System.Xml.Serialization;
    using Model;
    using ObsaDex.Logging;

    internal static class HelpersImpl
    {
        public static void CacheUserProfile(UserProfile profile, string filename)
        {
            var folder = Path.GetDirectoryName(filename);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }

            using (var stream = File.Create(filename))
            {
                new XmlSerializer(typeof(UserProfile)).Serialize(stream, profile);
            }
        }

        public static void RestoreUserProfileFromCache(UserProfile profile, string filename)
        {
            var cached = DeserializeCacheFile<UserProfile>(filename);
            if (cached == null)
            {
                return;
            }

            profile.Token = cached.Token ?? new Token();
            profile.User = cached.User ?? new User();
            profile.HasAccount = cached.HasAccount;
            profile.KeyPollingDisabled = cached.KeyPollingDisabled;
            profile.Survey = cached.Survey ?? new Survey();
        }

        public static T DeserializeCacheFile<T>(string filename) where T : class
        {
            try
            {
                using (var stream = File.OpenRead(filename))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidOperationException || ex is UnauthorizedAccessException)
            {
                Log.Exception(ex);
                return null;
            }
        }
    }
}
