using System.Net.Http;
using System.Net.Http.Headers;

namespace ObsaDex.CloudServices.Api.OAuth
{
    /// <summary>
    /// A simple wrapper class that just encapsulates the headers that need to be set for any authenticated requests.
    /// </summary>
    public class AuthorizationHeaders
    {
        public AuthorizationHeaders(ObsaDexAccessToken accessToken)
        {
            AccessToken = accessToken;
            //Default to the AccessToken's ObsaDexId.  This gets set by SetOnBehalfOf()
            ObsaDexId = accessToken.ObsadexId;
            ExpiresIn = accessToken.ExpiresIn;
        }

        public ObsaDexAccessToken AccessToken { get; set; }
        public int ExpiresIn { get; set; }
        public string ObsaDexId { get; set; }
        public string OnBehalfOfObsaDexId { get; set; }

        internal void SetOnBehalfOf(string obsaDexId)
        {
            ObsaDexId = obsaDexId;
            OnBehalfOfObsaDexId = obsaDexId;
        }

        public void PopulateRequestHeaders(HttpRequestMessage request)
        {
            request.Headers.Authorization = new AuthenticationHeaderValue(AuthHeaders.Bearer, AccessToken.AccessToken);
            if (!string.IsNullOrWhiteSpace(OnBehalfOfObsaDexId))
            {
                request.Headers.Add(AuthHeaders.OnBehalfOf, OnBehalfOfObsaDexId);
            }
        }
    }
}
