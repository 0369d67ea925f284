/*
 * Builds the presentation API clients, creating a new instance on every call. All of them share
 * the single HttpClient and ApiConfig given to the constructor. The caller supplies a token
 * provider for each client, except the instance information client, which takes none.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation
{
    using System.Net.Http;
    using OAuth;

    /// <inheritdoc />
    public class PresentApiFactory : IPresentApiFactory
    {
        private readonly ApiConfig _config;
        /// <summary>
        /// Every client built here holds this same instance, so it must stay usable for as long as
        /// any of them is in use.
        /// </summary>
        private readonly HttpClient _httpClient;

        public PresentApiFactory(ApiConfig config, HttpClient httpClient)
        {
            _config = config;
            _httpClient = httpClient;
        }

        public IUserApi CreateUserApi(IOauth2AccessTokenProvider accessTokenProvider)
        {
            return new UserApi(accessTokenProvider, _config, _httpClient);
        }

        public IMediaApi CreateMediaApi(IOauth2AccessTokenProvider accessTokenProvider)
        {
            return new MediaApi(accessTokenProvider, _config, _httpClient);
        }

        public IInstanceInformationApi CreateInstanceInformationApi()
        {
            return new InstanceInformationApi(_config, _httpClient);
        }

        public IGroupApi CreateGroupApi(IOauth2AccessTokenProvider accessTokenProvider)
        {
            return new GroupApi(accessTokenProvider, _config, _httpClient);
        }

        public IFolderApi CreateFolderApi(IOauth2AccessTokenProvider accessTokenProvider)
        {
            return new FolderApi(accessTokenProvider, _config, _httpClient);
        }
    }
}
