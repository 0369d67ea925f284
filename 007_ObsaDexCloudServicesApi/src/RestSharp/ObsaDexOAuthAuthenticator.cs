/*
 * RestSharp authenticator that adds a bearer Authorization header from a fixed token unless the
 * request already carries one.
 */
using System.Linq;
using RestSharp;
using RestSharp.Authenticators;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api.RestSharp
{
    public class ObsaDexOAuthAuthenticator : IAuthenticator
    {
        private readonly ObsaDexAccessToken _accessToken;

        public ObsaDexOAuthAuthenticator(ObsaDexAccessToken accessToken)
        {
            _accessToken = accessToken;
        }

        public void Authenticate(IRestClient client, IRestRequest request)
        {
            // With a null token the request is left untouched.
            if (_accessToken == null)
            {
                return;
            }

            // Matches any parameter by name, ignoring case and parameter type, so a caller-set
            // "authorization" entry also blocks the header.
            var authHeaderPresent = request.Parameters.Any(p => !string.IsNullOrWhiteSpace(p.Name) && p.Name.Equals("Authorization", System.StringComparison.OrdinalIgnoreCase));
            if (!authHeaderPresent)
            {
                request.AddHeader("Authorization", "Bearer " + _accessToken.AccessToken);
            }
        }
    }

}
