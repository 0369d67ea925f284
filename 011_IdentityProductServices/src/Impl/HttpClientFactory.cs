using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using AccountController;
using Identity.Product.Services.Interfaces;

namespace Identity.Product.Services.Impl
{
    public sealed class HttpClientFactory : IHttpClientFactory
    {
        private HttpClient _httpClient;

        public HttpClient GetHttpClient()
        {
            return _httpClient ?? (_httpClient = new HttpClient(new LocalServerHandler { InnerHandler = new HttpClientHandler() }));
        }

        private sealed class LocalServerHandler : DelegatingHandler
        {
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var local = Settings.LocalServer;
                if (local != null)
                {
                    request.RequestUri = new System.UriBuilder(request.RequestUri) { Scheme = local.Scheme, Host = local.Host, Port = local.Port }.Uri;
                }

                return base.SendAsync(request, cancellationToken);
            }
        }
    }
}
