/*
 * Maps each server environment to the activation service's base URI and selects one by the current
 * server setting. The static Instance property creates the single instance on first access.
 * GetServerUriFromSettings reads Settings.Server on every call, so its result follows the setting.
 */
using Identity.Product.Services.Interfaces;
using System;
using System.Collections.Generic;
using NeverTranslateNS;
using AccountController;

namespace Identity.Product.Services.Impl.ServerUri
{
    class Activation : IServerUri
    {
        private static IServerUri _instance;
        private readonly Dictionary<ServerEnum, string> _serverMapping;

        public static IServerUri Instance
        {
            get { return _instance ?? (_instance = new Activation()); }
        }

        public Uri GetUri(ServerEnum server)
        {
            // A ServerEnum value with no entry makes the dictionary indexer throw
            // KeyNotFoundException.
            return new Uri(_serverMapping[server]);
        }

        public Uri GetServerUriFromSettings()
        {
            return GetUri(Settings.Server);
        }

        private Activation()
        {
            // Only Development, Live and Stage have entries, and each address passes through
            // NeverTranslate.
            _serverMapping = new Dictionary<ServerEnum, string>
            {
                { ServerEnum.Development, NeverTranslateClass.NeverTranslate("https://activation.cloud.dev.vendor.example") },
                { ServerEnum.Live, NeverTranslateClass.NeverTranslate("https://activation.cloud.vendor.example") },
                { ServerEnum.Stage, NeverTranslateClass.NeverTranslate("https://activation.cloud.stage.vendor.example") }
            };
        }
    }
}
