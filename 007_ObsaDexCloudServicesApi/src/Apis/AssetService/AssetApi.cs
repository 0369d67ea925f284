using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Models.AssetService;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.Apis.AssetService
{
	public interface IAssetApi
	{
		Task<Asset> GetAssetAsync(string collectionName, string assetKey);
		Task<List<Asset>> GetAssetsInCollectionAsync(string collectionName, string filter);
		Task<Asset> CreateAssetAsync(CreateAssetRequest createAssetRequest);
		Task DeleteAssetAsync(string collectionName, string assetKey);
	}

	public class AssetApi : IAssetApi
	{
		private readonly IOauth2AccessTokenProvider _accessTokenProvider;
		private readonly HttpClient _httpClient;
		private readonly Uri _collectionsUrl;

		public AssetApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, HttpClient httpClient)
		{
			_accessTokenProvider = accessTokenProvider;
			_httpClient = httpClient;
			_collectionsUrl = new Uri(new Uri(config.BaseUrl), "api/v1/collections/");
		}

		public async Task<Asset> GetAssetAsync(string collectionName, string assetKey)
		{
			using (var response = await _httpClient.ExecuteRequestAsync<Asset>(AssetsUrl(collectionName, assetKey), HttpMethod.Get, null, _accessTokenProvider).ConfigureAwait(false))
			{
				return response.Body;
			}
		}

		public async Task<List<Asset>> GetAssetsInCollectionAsync(string collectionName, string filter)
		{
			var url = AssetsUrl(collectionName, null);
			if (!string.IsNullOrEmpty(filter))
			{
				url = url.AddQueryString("filter", filter);
			}

			using (var response = await _httpClient.ExecuteRequestAsync<List<Asset>>(url, HttpMethod.Get, null, _accessTokenProvider).ConfigureAwait(false))
			{
				return response.Body;
			}
		}

		public async Task<Asset> CreateAssetAsync(CreateAssetRequest createAssetRequest)
		{
			using (var response = await _httpClient.ExecuteRequestAsync<Asset>(AssetsUrl(createAssetRequest.CollectionName, null), HttpMethod.Post, createAssetRequest, _accessTokenProvider).ConfigureAwait(false))
			{
				return response.Body;
			}
		}

		public async Task DeleteAssetAsync(string collectionName, string assetKey)
		{
			using (await _httpClient.ExecuteRequestAsync(AssetsUrl(collectionName, assetKey), HttpMethod.Delete, null, _accessTokenProvider).ConfigureAwait(false))
			{
			}
		}

		private Uri AssetsUrl(string collectionName, string assetKey)
		{
			var path = Uri.EscapeDataString(collectionName) + "/assets/" + (assetKey == null ? string.Empty : Uri.EscapeDataString(assetKey));
			return new Uri(_collectionsUrl, path);
		}
	}
}
