/*
 * Builds StorageClient instances that share one HttpClient and base URL, each with its own token
 * provider and optional config.
 */
using System.Net.Http;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api.Clients.Upload {
	public class StorageClientFactory : IStorageClientFactory {
		private readonly string _baseStorageUrl;
		private readonly HttpClient _httpClient;


		public StorageClientFactory(string baseStorageUrl, HttpClient httpClient) {
			_baseStorageUrl = baseStorageUrl;
			_httpClient = httpClient;
		}

		public IStorageClient Create(IOauth2AccessTokenProvider accessTokenProvider, StorageClientConfig storageClientConfig) {
			// The config's values overwrite the client's defaults, and a null config throws
			// NullReferenceException here.
			var storageClient = new StorageClient(_httpClient, accessTokenProvider, _baseStorageUrl) {
				MultiplexingHint = storageClientConfig.MultiplexingHint,
				SharedStorageId = storageClientConfig.SharedStorageId
			};
			return storageClient;
		}

		public IStorageClient Create(IOauth2AccessTokenProvider accessTokenProvider) {
			// An empty config leaves both settings null, the same as StorageClient's own defaults.
			return Create(accessTokenProvider, new StorageClientConfig());
		}
	}
}
