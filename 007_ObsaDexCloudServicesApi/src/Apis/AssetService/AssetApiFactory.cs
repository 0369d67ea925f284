using System.Net.Http;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api.Apis.AssetService
{
	public interface IAssetApiFactory
	{
		ICollectionApi CreateCollectionApi(IOauth2AccessTokenProvider accessTokenProvider);
		IAssetApi CreateAssetApi(IOauth2AccessTokenProvider accessTokenProvider);
	}

	public class AssetApiFactory : IAssetApiFactory
	{
		private readonly ApiConfig _config;
		private readonly HttpClient _httpClient;

		public AssetApiFactory(ApiConfig config, HttpClient httpClient)
		{
			_config = config;
			_httpClient = httpClient;
		}

		public ICollectionApi CreateCollectionApi(IOauth2AccessTokenProvider accessTokenProvider)
		{
			return new CollectionApi(accessTokenProvider, _config, _httpClient);
		}

		public IAssetApi CreateAssetApi(IOauth2AccessTokenProvider accessTokenProvider)
		{
			return new AssetApi(accessTokenProvider, _config, _httpClient);
		}
	}
}
