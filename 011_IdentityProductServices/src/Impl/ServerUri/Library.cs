/*
 * Resolves the library service's base URI for the Development, Live or Stage environment. A lazily
 * created singleton holds the lookup table. GetServerUriFromSettings looks up Settings.Server on
 * each call, so a changed setting takes effect on the next request.
 */
using Identity.Product.Services.Interfaces;
using System;
using System.Collections.Generic;
using NeverTranslateNS;
using AccountController;

namespace Identity.Product.Services.Impl.ServerUri
{
    sealed class Library : IServerUri
    {
        private static Library _instance;
        private readonly Dictionary<ServerEnum, string> _serverMapping;

        public static IServerUri Instance
        {
            get { return _instance ?? (_instance = new Library()); }
        }

        public Uri GetUri(ServerEnum server)
        {
            // Throws KeyNotFoundException for any ServerEnum value outside the three mapped ones.
            // A new Uri object is built on every call.
            return new Uri(_serverMapping[server]);
        }

        public Uri GetServerUriFromSettings()
        {
            return GetUri(Settings.Server);
        }

        private Library()
        {
            // Each environment's address is wrapped in NeverTranslate, and any environment missing
            // from this table has no URI.
            _serverMapping = new Dictionary<ServerEnum, string>
            {
                { ServerEnum.Development, NeverTranslateClass.NeverTranslate("https://library.cloud.dev.vendor.example") },
                { ServerEnum.Live, NeverTranslateClass.NeverTranslate("https://library.cloud.vendor.example") },
                { ServerEnum.Stage, NeverTranslateClass.NeverTranslate("https://library.cloud.stage.vendor.example") }
            };
        }

    }
}
