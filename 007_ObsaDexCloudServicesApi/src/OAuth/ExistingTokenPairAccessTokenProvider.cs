using System.Net.Http;
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.OAuth
{
    /// <summary>
    /// This token provider exists to support scenarios where an application has already acquired a token
    /// and wants to use it to make requests to a resource server.  Its GetObsaDexAccessTokenAsync only
    /// returns the token it was given, which means there is no way for the token to get refreshed when
    /// the time comes.
    /// </summary>
    public class ExistingTokenPairAccessTokenProvider : AbstractTokenProvider
    {
        public ExistingTokenPairAccessTokenProvider(AccessTokenRequestConfig config, HttpClient httpClient, ObsaDexAccessToken solvofenAccessToken) : base(config, httpClient)
        {
            _obsaDexAccessToken = solvofenAccessToken;
        }

        public ExistingTokenPairAccessTokenProvider(OAuthClientConfig config, HttpClient httpClient, ObsaDexAccessToken solvofenAccessToken) : base(config, httpClient)
        {
            _obsaDexAccessToken = solvofenAccessToken;
        }

        protected override Task<ObsaDexAccessToken> GetObsaDexAccessTokenAsync()
        {
            // Build a task that just returns the token we already have on this object.
            var source = new TaskCompletionSource<ObsaDexAccessToken>();
            source.SetResult(_obsaDexAccessToken);
            return source.Task;
        }
    }
}
