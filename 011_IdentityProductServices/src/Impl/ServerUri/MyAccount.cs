/*
 * Looks up the profile service's base URI per server environment, with the environment taken from
 * Settings.Server when GetServerUriFromSettings is used. One instance is created on first access
 * to Instance and reused after that. The setting is read each time, so the URI tracks the current
 * server selection.
 */
using Identity.Product.Services.Interfaces;
using System;
using System.Collections.Generic;
using AccountController;
using NeverTranslateNS;

namespace Identity.Product.Services.Impl.ServerUri
{
    public sealed class MyAccount : IServerUri
    {
        private static MyAccount _instance;
        private readonly Dictionary<ServerEnum, string> _serverMapping;

        public static IServerUri Instance
        {
            get { return _instance ?? (_instance = new MyAccount()); }
        }

        public Uri GetUri(ServerEnum server)
        {
            // Unmapped ServerEnum values throw KeyNotFoundException from the indexer. Each call
            // returns a fresh Uri built from the stored string.
            return new Uri(_serverMapping[server]);
        }

        public Uri GetServerUriFromSettings()
        {
            return GetUri(Settings.Server);
        }

        private MyAccount()
        {
            // The table covers exactly Development, Live and Stage, and the addresses pass through
            // NeverTranslate.
            _serverMapping = new Dictionary<ServerEnum, string>
            {
                { ServerEnum.Development, NeverTranslateClass.NeverTranslate("https://profile.cloud.dev.vendor.example") },
                { ServerEnum.Live, NeverTranslateClass.NeverTranslate("https://profile.cloud.vendor.example") },
                { ServerEnum.Stage, NeverTranslateClass.NeverTranslate("https://profile.cloud.stage.vendor.example") }
            };
        }
    }
}
