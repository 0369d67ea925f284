/*
 * Migrates a profile cache written in the older XML layout. The file is deserialized into
 * OriginalUserProfile and OriginalToken, and each field is copied onto the UserProfile passed in.
 * SnapshotFactory picks this snapshot for cache versions at or below its cutoff.
 */
namespace Identity.Product.Services.Migration.Snapshots
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;
    using Model;
    using Impl;

    class OriginalSnapshot : ISnapshot
    {
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "limbo")]
        public void Execute(string cacheFilename, UserProfile profile)
        {
            var origProfile = HelpersImpl.DeserializeCacheFile<OriginalUserProfile>(cacheFilename);
            // On null, return before any field is touched, so the profile keeps whatever values it
            // already had.
            if (origProfile == null)
            {
                return;
            }

            profile.User.DisplayName = origProfile.DisplayName;
            profile.User.EmailAddress = origProfile.EmailAddress;
            profile.User.FirstName = origProfile.FirstName;
            profile.User.LastName = origProfile.LastName;
            profile.User.ProfileName = origProfile.ProfileName;
            profile.User.ProfilePictureUrl = origProfile.ProfilePictureUrl;
            profile.Token.AccessToken = origProfile.Token.AccessToken;
            profile.Token.RefreshToken = origProfile.Token.RefreshToken;
            profile.Token.CreationTime = origProfile.Token.CreationTime;
            profile.Token.ExpiresIn = origProfile.Token.ExpiresIn;
            profile.Token.Scope = origProfile.Token.Scope;
            profile.Token.TokenType = origProfile.Token.TokenType;
            // The old layout kept ObsaDexId and IsActivated on the profile itself, while the
            // current model keeps them on Token.
            profile.Token.ObsaDexId = origProfile.ObsaDexId;
            profile.Token.IsActivated = origProfile.IsActivated;
            profile.HasAccount = origProfile.HasAccount;

            // In the old version, the key polling was enabled by default.
            // Because the old profile cache file does not have info of this setting, 
            // we have to enable key polling after migration.
            profile.KeyPollingDisabled = false;
        }
    }

    /// <summary>
    /// Property names must match the old XML element names for XmlSerializer to bind them.
    /// CanPurchase and TrialExtensionExpirationNotifications are read but not copied by Execute.
    /// </summary>
    [XmlRoot(ElementName = "UserProfile")]
    public sealed class OriginalUserProfile
    {
        public bool CanPurchase { get; set; }
        public string ObsaDexId { get; set; }
        public string ProfileName { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public bool IsActivated { get; set; }
        public string ProfilePictureUrl { get; set; }
        public bool HasAccount { get; set; }
        public OriginalToken Token { get; set; }
        public int TrialExtensionExpirationNotifications { get; set; }
    }

    /// <summary>
    /// This is the old token shape nested inside the old profile, and Execute copies each of its
    /// fields unchanged onto the current Token.
    /// </summary>
    [XmlRoot(ElementName = "Token")]
    public sealed class OriginalToken
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public DateTime CreationTime { get; set; }
        public int ExpiresIn { get; set; }
        public string Scope { get; set; }
        public string TokenType { get; set; }
    }
}
