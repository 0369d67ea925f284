using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Models.AssetService;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.Apis.AssetService
{
	public interface ICollectionApi
	{
		Task<List<AssetCollection>> GetAllCollectionsAsync();
		Task CreateCollectionAsync(CreateCollectionRequest createCollectionRequest);
		Task DeleteCollectionAsync(string name);
	}

	public class CollectionApi : ICollectionApi
	{
		private readonly IOauth2AccessTokenProvider _accessTokenProvider;
		private readonly HttpClient _httpClient;
		private readonly Uri _collectionsUrl;

		public CollectionApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, HttpClient httpClient)
		{
			_accessTokenProvider = accessTokenProvider;
			_httpClient = httpClient;
			_collectionsUrl = new Uri(new Uri(config.BaseUrl), "api/v1/collections/");
		}

		public async Task<List<AssetCollection>> GetAllCollectionsAsync()
		{
			using (var response = await _httpClient.ExecuteRequestAsync<List<AssetCollection>>(_collectionsUrl, HttpMethod.Get, null, _accessTokenProvider).ConfigureAwait(false))
			{
				return response.Body;
			}
		}

		public async Task CreateCollectionAsync(CreateCollectionRequest createCollectionRequest)
		{
			using (await _httpClient.ExecuteRequestAsync(_collectionsUrl, HttpMethod.Post, createCollectionRequest, _accessTokenProvider).ConfigureAwait(false))
			{
			}
		}

		public async Task DeleteCollectionAsync(string name)
		{
			var url = new Uri(_collectionsUrl, Uri.EscapeDataString(name));
			using (await _httpClient.ExecuteRequestAsync(url, HttpMethod.Delete, null, _accessTokenProvider).ConfigureAwait(false))
			{
			}
		}
	}
}
