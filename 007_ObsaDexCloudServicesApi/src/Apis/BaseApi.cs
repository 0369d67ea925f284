/*
 * Base for API clients that holds an access token provider and config, and builds one REST client
 * lazily, rooted at the config's base URL joined with a version path. Subclasses send requests
 * through RestClient. CreateRequest builds plain requests, and GET is the default method.
 */
using System;
using RestSharp;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.RestSharp;

namespace ObsaDex.CloudServices.Api.Apis
{
    public abstract class BaseApi
    {
        protected IOauth2AccessTokenProvider _accessTokenProvider;
        protected ApiConfig _config;

        private readonly string _apiVersionPath;
        /// <summary>
        /// Created the first time RestClient is read, or set once from outside. After that it
        /// cannot be replaced.
        /// </summary>
        private IRestClient _restClient;

        protected BaseApi(ApiConfig config, string apiVersionPath)
            : this(null, config, apiVersionPath)
        {
        }

        protected BaseApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, string apiVersionPath)
        {
            _accessTokenProvider = accessTokenProvider;
            _config = config;
            _apiVersionPath = apiVersionPath;
        }

        public virtual IRestClient RestClient
        {
            get
            {
                return _restClient ?? (_restClient = RestClientFactory.Create(BaseApiUrl));
            }

            // Works only if the getter has never run and nothing was set before; otherwise it
            // throws InvalidOperationException. Null is rejected.
            set
            {
                if (_restClient != null)
                {
                    throw new InvalidOperationException();
                }

                _restClient = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        private string BaseApiUrl
        {
            get
            {
                var baseUri = new Uri(_config.BaseUrl);
                // A version path starting with "/" replaces any path on the base URL, so a base
                // with path /x/ combined with /api/v1 yields path /api/v1.
                var resultUri = new Uri(baseUri, _apiVersionPath);
                return resultUri.AbsoluteUri;
            }
        }

        internal virtual IRestRequest CreateRequest(string resource, Method method)
        {
            return new RestRequest(resource, method);
        }

        internal virtual IRestRequest CreateRequest(string resource)
        {
            return CreateRequest(resource, Method.GET);
        }
    }
}
