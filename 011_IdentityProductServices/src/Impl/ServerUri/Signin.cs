using Identity.Product.Services.Interfaces;
using System;
using System.Collections.Generic;
using AccountController;
using NeverTranslateNS;

namespace Identity.Product.Services.Impl.ServerUri
{
    public sealed class Signin : IServerUri
    {
        private static Signin _instance;
        private readonly Dictionary<ServerEnum, string> _serverMapping;

        public static IServerUri Instance
        {
            get { return _instance ?? (_instance = new Signin()); }
        }

        private Uri GetUri(ServerEnum server)
        {
            return new Uri(_serverMapping[server]);
        }

        public Uri GetServerUriFromSettings()
        {
            return GetUri(Settings.Server);
        }

        private Signin()
        {
            _serverMapping = new Dictionary<ServerEnum, string>
            {
                { ServerEnum.Development, NeverTranslateClass.NeverTranslate("https://signin.cloud.dev.vendor.example/oauth/token") },
                { ServerEnum.Live, NeverTranslateClass.NeverTranslate("https://signin.cloud.vendor.example/oauth/token") },
                { ServerEnum.Stage, NeverTranslateClass.NeverTranslate("https://signin.cloud.stage.vendor.example/oauth/token") }
            };
        }
    }
}
