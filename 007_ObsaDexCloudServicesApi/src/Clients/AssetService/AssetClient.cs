/*
 * Manages asset collections and assets through collection and asset APIs built lazily from a
 * factory. By default the constructor creates a client-credentials token provider from the config.
 * With needsAuth false there is no provider, so reads still run with a null provider while create
 * and delete calls fail in VerifyAuthenticated. Unless injected once before first use, the factory
 * is built from the config's base asset URL and the shared HTTP client.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.AssetService;
using ObsaDex.CloudServices.Api.Models.AssetService;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api.Clients.AssetService
{
	public class AssetClient : IAssetClient
	{
		private readonly AssetConfig _config;
		private readonly HttpClient _httpClient;
		/// <summary>
		/// Null when constructed with needsAuth false; the write methods check this before any
		/// request.
		/// </summary>
		private IOauth2AccessTokenProvider _accessTokenProvider;
		private ICollectionApi _collectionApi;
		private IAssetApi _assetApi;
		private IAssetApiFactory _apiFactory;

		public IAssetApiFactory ApiFactory
		{
			get { return _apiFactory ?? (_apiFactory = new AssetApiFactory(GetApiConfig(), _httpClient)); }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				// Injection throws once the factory exists, including after any API call has
				// created it lazily.
				if (_apiFactory != null)
					throw new InvalidOperationException();

				_apiFactory = value;
			}
		}

		private ObsaDex.CloudServices.Api.Apis.ApiConfig GetApiConfig()
		{
			return new ObsaDex.CloudServices.Api.Apis.ApiConfig(_config.BaseAssetUrl);
		}

		public AssetClient(AssetConfig config, HttpClient httpClient, bool needsAuth = true)
		{
			_config = config;
			_httpClient = httpClient;

			if (needsAuth)
				Authenticate();
		}

		public async Task<List<AssetCollection>> GetAllCollectionsAsync()
		{
			// Reads skip the authentication check and hand the held provider, possibly null, to
			// the APIs.
			CreateApisIfNeeded();

			return await _collectionApi.GetAllCollectionsAsync().ConfigureAwait(false);
		}

		public async Task CreateCollectionAsync(string name, string title, string description)
		{
			// Checked before the APIs are built, so an unauthenticated write fails without
			// creating them.
			VerifyAuthenticated();
			CreateApisIfNeeded();

			var createCollectionRequest = new CreateCollectionRequest()
			{
				Name = name,
				Title = title,
				Description = description,
			};

			await _collectionApi.CreateCollectionAsync(createCollectionRequest).ConfigureAwait(false);
		}

		public async Task DeleteCollectionAsync(string name)
		{
			VerifyAuthenticated();
			CreateApisIfNeeded();

			await _collectionApi.DeleteCollectionAsync(name).ConfigureAwait(false);
		}

		public async Task<Asset> GetAssetAsync(string collectionName, string assetKey)
		{
			CreateApisIfNeeded();

			return await _assetApi.GetAssetAsync(collectionName, assetKey).ConfigureAwait(false);
		}

		public async Task<List<Asset>> GetAssetsInCollectionAsync(string collectionName)
		{
			CreateApisIfNeeded();

			// Delegates with a null filter.
			return await _assetApi.GetAssetsInCollectionAsync(collectionName, null).ConfigureAwait(false);
		}

		public async Task<List<Asset>> GetAssetsInCollectionAsync(string collectionName, string filter)
		{
			CreateApisIfNeeded();

			return await _assetApi.GetAssetsInCollectionAsync(collectionName, filter).ConfigureAwait(false);
		}

		public async Task<Asset> CreateAssetAsync(string collectionName, string assetName, DateTime startDate, DateTime endDate, string content)
		{
			VerifyAuthenticated();
			CreateApisIfNeeded();

			// Content is always flagged as text, and the names and dates pass through unchanged.
			var createAssetRequest = new CreateAssetRequest()
			{
				CollectionName = collectionName,
				Name = assetName,
				IsTextContent = true,
				StartDate = startDate,
				EndDate = endDate,
				Content = content
			};

			return await _assetApi.CreateAssetAsync(createAssetRequest).ConfigureAwait(false);
		}

		public async Task DeleteAssetAsync(string collectionName, string assetKey)
		{
			VerifyAuthenticated();
			CreateApisIfNeeded();

			await _assetApi.DeleteAssetAsync(collectionName, assetKey).ConfigureAwait(false);
		}

		private void Authenticate()
		{
			var accessTokenConfig = GetAccessTokenRequestConfig();
			_accessTokenProvider = new ClientCredentialAccessTokenProvider(accessTokenConfig, _httpClient);
		}

		/// <summary>
		/// Each API is created once with the provider held at that moment and then cached, so it
		/// keeps that provider.
		/// </summary>
		private void CreateApisIfNeeded()
		{
			if (_collectionApi == null)
				_collectionApi = ApiFactory.CreateCollectionApi(_accessTokenProvider);

			if (_assetApi == null)
				_assetApi = ApiFactory.CreateAssetApi(_accessTokenProvider);
		}

		private AccessTokenRequestConfig GetAccessTokenRequestConfig()
		{
			// Only one scope is requested, wrapped in a single-element array.
			var accessTokenConfig = new AccessTokenRequestConfig(
				_config.ClientId,
				_config.ClientSecret,
				_config.StsUrl,
				_config.RedirectUri,
				new[] { _config.Scope });

			return accessTokenConfig;
		}

		/// <summary>
		/// Throws AssetClientException when there is no provider.
		/// </summary>
		private void VerifyAuthenticated()
		{
			if (_accessTokenProvider == null)
				throw new AssetClientException("You are not authenticated.");
		}
	}
}
