/*
 * Disposable HTTP helper contract: set an access token, then send GET requests returning body text
 * or the full response.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace OutputUtils
{
    public interface IRequestHelper : IDisposable
    {
        void AuthenticateRequests(string accessToken);

        Task<string> SendGetRequestAsync(string endpoint);

        HttpClient GetHttpClient();

        Task<HttpResponseMessage> SendGetRequestResponseMessageAsync(string endpoint);
    }
}
