/*
 * Settings for an OAuth client: id, secret, token endpoint and audience, all set once at
 * construction and read-only afterwards. The three-argument constructor supplies a built-in
 * default audience.
 */
using System;

namespace ObsaDex.CloudServices.Api.OAuth
{
    public class OAuthClientConfig
    {
        private static readonly string _defaultAuth0Audience = "https://apis.vendor.example";
        public string Audience { get; }
        public string ClientId { get; }
        public string ClientSecret { get; }
        public Uri TokenUrl { get; }

        public OAuthClientConfig(string clientId, string clientSecret, Uri tokenUrl, string audience)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
            TokenUrl = tokenUrl;
            Audience = audience;
        }

        /// <summary>
        /// Chains to the four-argument constructor, so every instance sets all four properties.
        /// </summary>
        public OAuthClientConfig(string clientId, string clientSecret, Uri tokenUrl) : this(clientId, clientSecret, tokenUrl, _defaultAuth0Audience) { }
    }
}
