/*
 * Settings for legacy STS token requests: client credentials, STS base URL, optional redirect URI,
 * scopes and audience. The shorter constructors all delegate to the full one with a default
 * audience. That constructor checks the scope list, and each property is settable only inside the
 * class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObsaDex.CloudServices.Api.OAuth
{
    /// <summary>
    /// Configuration object for <see cref="AccessTokenProvider"/>.
    /// </summary>
    [Obsolete("This is only used to support legacy ObsaDex STS.  When migrating to Auth0 you should be using OAuthClientConfig.")]
    public class AccessTokenRequestConfig
    {
        /// <summary>
        /// Audience used by every constructor except the full one.
        /// </summary>
        private static readonly string _defaultAuth0Audience = "https://apis.example";
        private IList<string> _scopes;

        public AccessTokenRequestConfig(string clientId, string clientSecret, string stsUrl, Uri redirectUri, IEnumerable<string> scopes, string audience)
        {
            // Set first so the list is copied and validated before any other field is assigned; a
            // null scopes argument fails inside ToList.
            Scopes = scopes;
            // Rejects entries that are null, empty or whitespace; an empty list is accepted.
            if (Scopes.Any(string.IsNullOrWhiteSpace))
            {
                throw new ArgumentException("Scopes list cannot contain a null or empty scope.", nameof(scopes));
            }

            ClientId = clientId;
            ClientSecret = clientSecret;
            StsBaseUrl = stsUrl;
            RedirectUri = redirectUri;
            Audience = audience;
        }

        public AccessTokenRequestConfig(string clientId, string clientSecret, string stsUrl, Uri redirectUri, IEnumerable<string> scopes)
            : this(clientId, clientSecret, stsUrl, redirectUri, scopes, _defaultAuth0Audience)
        { }

        public AccessTokenRequestConfig(string clientId, string clientSecret, string stsUrl, Uri redirectUri, params string[] scopes)
            : this(clientId, clientSecret, stsUrl, redirectUri, scopes, _defaultAuth0Audience)
        { }

        /// <summary>
        /// No redirect URI, so RedirectUri stays null.
        /// </summary>
        public AccessTokenRequestConfig(string clientId, string clientSecret, string stsUrl, params string[] scopes)
            : this(clientId, clientSecret, stsUrl, null, scopes, _defaultAuth0Audience)
        { }

        public string ClientId { get; private set; }

        public string ClientSecret { get; private set; }

        public string StsBaseUrl { get; private set; }

        public IEnumerable<string> Scopes {
            get { return _scopes; }
            // ToList makes a copy, so later changes to the caller's collection do not affect this
            // config.
            private set { _scopes = value.ToList(); }
        }

        public Uri RedirectUri { get; private set; }

        public string Audience { get; private set; }
    }
}
