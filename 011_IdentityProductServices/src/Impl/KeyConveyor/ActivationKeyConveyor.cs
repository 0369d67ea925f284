using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using Newtonsoft.Json.Linq;

namespace Identity.Product.Services.Impl.KeyConveyor
{
    // Fetches the product key registered to the signed-in account from the activation server; null when the account has none.
    sealed class ActivationKeyConveyor : IKeyConveyor
    {
        private ProductData _product;
        private UserProfile _profile;
        private IHttpClientFactory _httpClientFactory;

        public void Init(ProductData product, UserProfile profile, IHttpClientFactory httpClientFactory)
        {
            _product = product;
            _profile = profile;
            _httpClientFactory = httpClientFactory;
        }

        public async Task<string> RetrieveKeyAsync()
        {
            var uri = new Uri(ServerUri.Activation.Instance.GetServerUriFromSettings(),
                $"api/v1/keys/{Uri.EscapeDataString(_profile.Token.ObsaDexId ?? string.Empty)}?product={Uri.EscapeDataString(_product.Name ?? string.Empty)}");
            using (var request = new HttpRequestMessage(HttpMethod.Get, uri))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _profile.Token.AccessToken);
                using (var response = await _httpClientFactory.GetHttpClient().SendAsync(request).ConfigureAwait(false))
                {
                    if (response.StatusCode == HttpStatusCode.NotFound)
                    {
                        return null;
                    }

                    response.EnsureSuccessStatusCode();
                    return (string)JObject.Parse(await response.Content.ReadAsStringAsync().ConfigureAwait(false))["key"];
                }
            }
        }
    }
}
