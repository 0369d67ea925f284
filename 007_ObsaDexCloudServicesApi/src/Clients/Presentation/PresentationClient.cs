/*
 * Wraps the presentation and storage APIs behind one client. The caller first picks credentials,
 * which become an OAuth2 access token provider. Each operation then builds an API object from
 * lazily created factories, passing that provider. Folder calls fetch the profile first to get the
 * user's ObsaDex id. Create and get return a PresentationUpload that carries the media record, the
 * media API and a fresh storage client. API errors are turned into the presentation exception
 * types.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis;
using ObsaDex.CloudServices.Api.Apis.Presentation;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
using ObsaDex.CloudServices.Api.Clients.Upload;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api.Clients.Presentation
{
    public class PresentationClient : IPresentationClient
    {
        private readonly PresentationConfig _config;
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Built once in the constructor, so every storage client created here carries the
        /// configured multiplexing hint. That hint may be null.
        /// </summary>
        private readonly StorageClientConfig _multiplexingStorageClientConfig;
        /// <summary>
        /// Null until a configure call runs, and VerifySignedIn checks it. Each configure call
        /// replaces the previous provider, which affects only API objects built afterwards.
        /// </summary>
        private IOauth2AccessTokenProvider _accessTokenProvider;
        private IPresentApiFactory _apiFactory;
        private IStorageClientFactory _storageClientFactory;

        /// <summary>
        /// Created on first read from the config's present URL and the shared HttpClient. It can be
        /// set only once, before the first read: the getter fills the field, and the setter then
        /// throws InvalidOperationException. A null value is rejected.
        /// </summary>
        public IPresentApiFactory ApiFactory
        {
            get { return _apiFactory ?? (_apiFactory = new PresentApiFactory(GetApiConfig(), _httpClient)); }
            set
            {
                if (_apiFactory != null) throw new InvalidOperationException();
                _apiFactory = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        private ApiConfig GetApiConfig()
        {
            return new ApiConfig(_config.BasePresentUrl);
        }

        /// <summary>
        /// Follows the same lazy, set-once rule as ApiFactory, but is built from the storage base
        /// URL.
        /// </summary>
        public IStorageClientFactory StorageClientFactory
        {
            get { return _storageClientFactory ?? (_storageClientFactory = new StorageClientFactory(_config.BaseStorageUrl, _httpClient)); }
            set
            {
                if (_storageClientFactory != null) throw new InvalidOperationException();
                _storageClientFactory = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        /// <summary>
        /// The HttpClient is shared with every factory and token provider created later. The config
        /// must not be null, because its hint is read here.
        /// </summary>
        public PresentationClient(PresentationConfig config, HttpClient httpClient)
        {
            _config = config;
            _httpClient = httpClient;
            _multiplexingStorageClientConfig = new StorageClientConfig()
            {
                MultiplexingHint = _config.MultiplexingHint
            };
        }

        public void ConfigureUser(string email, string password)
        {
            SetAccessTokenProvider(email, password);
        }

        /// <summary>
        /// Signs in with client credentials on behalf of the given ObsaDex id rather than with a
        /// user password.
        /// </summary>
        public void ConfigureUser(string obsaDexId)
        {
            SetAccessTokenProvider(obsaDexId);
        }

        public void ConfigureAccessTokenProvider(IOauth2AccessTokenProvider accessTokenProvider)
        {
            SetAccessTokenProvider(accessTokenProvider);
        }

        /// <summary>
        /// The profile fetch is the validation. Failures surface as the mapped exceptions from
        /// GetProfileAsync.
        /// </summary>
        public async Task<PresentProfile> ValidateUserAndGetProfileAsync()
        {
            return await GetProfileAsync().ConfigureAwait(false);
        }

        public async Task<FolderDto> GetRootFolderAsync()
        {
            // Each folder call first fetches the profile, because the folder API takes the user's
            // ObsaDex id. This costs one extra request per call.
            PresentProfile presentProfile = await ValidateUserAndGetProfileAsync().ConfigureAwait(false);
            return await ApiFactory.CreateFolderApi(_accessTokenProvider).GetRootFolderAsync(presentProfile.ObsaDexId).ConfigureAwait(false);
        }

        public async Task<FolderDto> CreateFolderAsync(string name, string parentFolderHash = null)
        {
            PresentProfile presentProfile = await ValidateUserAndGetProfileAsync().ConfigureAwait(false);
            return await ApiFactory.CreateFolderApi(_accessTokenProvider).CreateFolderAsync(presentProfile.ObsaDexId, name, parentFolderHash).ConfigureAwait(false);
        }

        public async Task<PresentationUpload> CreatePresentationAsync(string title, MediaPrivacy privacy, string parentFolderHash, TranscriptionOption transcriptionOption)
        {
            // The sign-in check sits outside the try, so a missing provider fails as
            // PresentationClientException instead of being wrapped below.
            VerifySignedIn();
            var mediaApi = ApiFactory.CreateMediaApi(_accessTokenProvider);
            var createRequest = new CreateMediaRequest {Title = title, Privacy = privacy, ParentFolderHash = parentFolderHash, TranscriptionOption = transcriptionOption};
            try
            {
                var mediaDto = await mediaApi.CreateAsync(createRequest).ConfigureAwait(false);
                // A new storage client is created for each returned upload, bound to the current
                // provider and the multiplexing config.
                return new PresentationUpload(mediaDto, mediaApi, StorageClientFactory.Create(_accessTokenProvider, _multiplexingStorageClientConfig), _config.BasePresentUrl);
            }
            catch (MediaApiException e)
            {
                throw new CreatePresentationFailedException("Media API call failed. Inner Exception Message: " + e.Message, e);
            }
            catch (Exception e)
            {
                throw new CreatePresentationFailedException("Media API call request failed with unexpected exception. Inner Exception Message: " + e.Message, e);
            }
        }

        public async Task<PresentationUpload> GetPresentationAsync(string hash)
        {
            VerifySignedIn();
            // A null, empty or whitespace hash is rejected before any request, and it is thrown as
            // ArgumentException rather than GetPresentationException.
            if(string.IsNullOrWhiteSpace(hash))
                throw new ArgumentException("The hash cannot be empty", nameof(hash));

            var mediaApi = ApiFactory.CreateMediaApi(_accessTokenProvider);
            try
            {
                var mediaDto = await mediaApi.GetAsync(hash).ConfigureAwait(false);
                return new PresentationUpload(mediaDto, mediaApi, StorageClientFactory.Create(_accessTokenProvider, _multiplexingStorageClientConfig), _config.BasePresentUrl);
            }
            catch (MediaApiException e)
            {
                throw new GetPresentationException("Media API call failed. Inner Exception Message: " + e.Message, e);
            }
            catch (Exception e)
            {
                throw new GetPresentationException("Media API call request failed with unexpected exception. Inner Exception Message: " + e.Message, e);
            }
        }

        public async Task DeletePresentationAsync(string hash)
        {
            // Both catch branches wrap the error into DeletePresentationException and keep the
            // original as the inner exception.
            var mediaApi = ApiFactory.CreateMediaApi(_accessTokenProvider);
            try
            {
               await mediaApi.DeleteAsync(hash).ConfigureAwait(false);
            }
            catch (MediaApiException e)
            {
                throw new DeletePresentationException("Media API call failed. Inner Exception Message: " + e.Message, e);
            }
            catch (Exception e)
            {
                throw new DeletePresentationException("Media API call request failed with unexpected exception. Inner Exception Message: " + e.Message, e);
            }
        }

        /// <summary>
        /// Password grant: the provider keeps the email and password together with the shared token
        /// config and HttpClient.
        /// </summary>
        private void SetAccessTokenProvider(string email, string password)
        {
            var tokenRequestConfig = GetAccessTokenRequestConfig();
            _accessTokenProvider = new ResourceOwnerPasswordCredentialAccessTokenProvider(tokenRequestConfig, _httpClient, email, password);
        }
        
        private void SetAccessTokenProvider(string obsaDexId)
        {
            var tokenRequestConfig = GetAccessTokenRequestConfig();
            _accessTokenProvider = new ClientCredentialAccessTokenProvider(tokenRequestConfig, _httpClient, obsaDexId);
        }

        private void SetAccessTokenProvider(IOauth2AccessTokenProvider accessTokenProvider)
        {
            _accessTokenProvider = accessTokenProvider;
        }

        /// <summary>
        /// Builds a fresh token request config on each call from the client id, secret, STS URL and
        /// redirect URI, with a fixed one-entry scope list.
        /// </summary>
        private AccessTokenRequestConfig GetAccessTokenRequestConfig()
        {
            var clientId = _config.ClientId;
            var clientSecret = _config.ClientSecret;
            var stsUrl = _config.StsUrl;
            var redirectUri = _config.RedirectUri;
            var scopes = new[] { ApiScopes.SolvofenStorageTrustedScope };

            return new AccessTokenRequestConfig(clientId, clientSecret, stsUrl, redirectUri, scopes);
        }

        /// <summary>
        /// Maps the user API's errors to client exceptions. Invalid credentials, an unavailable
        /// service and an unauthorized user each get their own type. Any other PresentApiException
        /// is reported as service unavailable, with its message appended. Exception types outside
        /// these catches propagate unchanged.
        /// </summary>
        private async Task<PresentProfile> GetProfileAsync()
        {
            VerifySignedIn();
            var userApi = ApiFactory.CreateUserApi(_accessTokenProvider);
            try
            {
                return await userApi.GetProfileAsync().ConfigureAwait(false);
            }
            catch (InvalidCredentialsException e)
            {
                throw new PresentationUserInvalidCredentials("the user's credentials are invalid", e);
            }
            catch (ServiceUnavailableException e)
            {
                throw new PresentationServiceUnavailableException("Presentation service is not available", e);
            }
            catch (UnauthorizedUserException e)
            {
                throw new PresentationUserUnauthorizedException("user is not authorized to access this Presentation service", e);
            }
            catch (PresentApiException e)
            {
                throw new PresentationServiceUnavailableException("an unexpected error occurred. Inner Exception Message: " + e.Message, e);
            }
        }

        private void VerifySignedIn()
        {
            // This only tests that a provider exists, not that its credentials work; bad
            // credentials surface later, when an API call is made.
            if (_accessTokenProvider == null) throw new PresentationClientException("not signed in");
        }
    }
}
