using System;
using System.Collections.Generic;
using System.Linq;

namespace ObsaDex.CloudServices.Api
{
    public static class ApiScopes
    {
        public static readonly string SolvofenProfileTrustedScope = "solvofen.profile.trusted";

        public static readonly string AssetsModify = "solvofen.asset.modify";

        public static readonly string CollectionsModify = "solvofen.asset.collection.modify";

        public static readonly string GetStorageUserScope = "solvofen.storage.user.get";

        public static readonly string GetSharedStorageScope = "solvofen.storage.sharedstorage.get";

        public static readonly string SolvofenEmbedTrustedReadScope = "solvofen.embed.trusted.read";

        public static readonly string SolvofenEmbedTrustedWriteScope = "solvofen.embed.trusted.write";

        public static readonly string SolvofenStorageTrustedScope = "solvofen.storage.trusted";

        public static readonly string SolvofenStorageTrustedReadScope = "solvofen.storage.trusted.read";

        public static readonly string SolvofenStorageTrustedWriteScope = "solvofen.storage.trusted.write";

        public static readonly string SurveyReadScope = "solvofen.identity.survey.read";

        private static readonly List<string> _clientUnsafeNamespaces = new List<string> { "trusted", "admin" };

        /// <summary>
        /// Used to determine if scopes can be requested from a front end client.
        /// </summary>
        /// <remarks>
        /// A scope that includes a client unsafe word in its namespace is not client safe.
        /// For example, a storage trusted scope ("solvofen.storage.trusted.read") is not client safe because it has the word "trusted" in it.
        /// </remarks>
        public static bool IsClientSafeScope(string scopeInput)
        {
            if (string.IsNullOrWhiteSpace(scopeInput))
            {
                return true;
            }

            return ! scopeInput.Split(',')
                .Select(s => s.Trim())
                .Any(s => s.Split('.')
                    .Any(ns => _clientUnsafeNamespaces.Contains(ns, StringComparer.OrdinalIgnoreCase)));
        }
    }
}
