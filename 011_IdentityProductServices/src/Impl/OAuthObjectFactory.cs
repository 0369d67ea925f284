/*
 * Turns stored product-side credentials and user profile data into the OAuth objects used by the
 * cloud services API. Credentials become a client config aimed at the sign-in server. A profile's
 * token and user details become an access token object. Both then feed a token provider that
 * resumes an earlier sign-in instead of starting a new one.
 */
using Identity.Product.Services.Model;
using System;
using System.Globalization;
using System.Net.Http;
using ObsaDex.CloudServices.Api.OAuth;
using NeverTranslateNS;

namespace Identity.Product.Services.Impl
{
    public static class OAuthObjectFactory
    {
        public static OAuthClientConfig OAuthClientConfig(OAuth2Credentials credentials)
        {
            // The server URI comes from ServerUri.Signin rather than from the credentials, which
            // supply only the client identifier and secret.
            return new OAuthClientConfig(credentials.ClientIdentifier, credentials.ClientSecretKey, ServerUri.Signin.Instance.GetServerUriFromSettings());
        }

        public static ObsaDexAccessToken ObsaDexAccessToken(UserProfile profile)
        {
            return new ObsaDexAccessToken
            {
                CreationTime = profile.Token.CreationTime,
                AccessToken = profile.Token.AccessToken,
                ExpiresIn = profile.Token.ExpiresIn,
                RefreshToken = profile.Token.RefreshToken,
                TokenType = profile.Token.TokenType,
                Scope = profile.Token.Scope,
                DisplayName = profile.User.DisplayName,
                EmailAddress = profile.User.EmailAddress,
                IsActivated = profile.Token.IsActivated.ToString(CultureInfo.InvariantCulture),
                ObsadexId = profile.Token.ObsaDexId
            };
        }

        public static IOauth2AccessTokenProvider AccessTokenProvider(ObsaDexAccessToken tokenRepresentingPriorSignin, OAuth2Credentials credentials, HttpClient httpClient)
        {
            // The redirect URI is a fixed constant, and the client config is rebuilt from the
            // credentials on each call.
            return new ReinstateAccessTokenProvider(tokenRepresentingPriorSignin, OAuthClientConfig(credentials), new Uri(NeverTranslateClass.NeverTranslate("https://www.vendor.example/")), httpClient);
        }

        /// <summary>
        /// A private subclass whose only addition is seeding the base provider with an existing
        /// token.
        /// </summary>
        private class ReinstateAccessTokenProvider : SimpleAccessTokenProvider
        {
            public ReinstateAccessTokenProvider(ObsaDexAccessToken token, OAuthClientConfig config, Uri redirectUri, HttpClient httpClient)
                : base(string.Empty, config, redirectUri, httpClient)
            {
                // The base gets an empty string as its first argument. Assigning the inherited
                // token field afterwards makes the provider start out holding the prior sign-in's
                // token.
                _obsaDexAccessToken = token;
            }
        }
    }
}
