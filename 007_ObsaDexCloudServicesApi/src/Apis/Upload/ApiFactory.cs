/*
 * Builds storage API instances, with one static override that can replace the real implementation.
 * Both public getters take the same arguments and route to one private method, so the threading
 * and non-threading variants give identical results. Once an override is set, every later call
 * returns that same object and ignores the token provider, URL and client passed in.
 */
using System.Net.Http;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public static class ApiFactory
	{
		/// <summary>
		/// Static and process-wide; it stays set until replaced, and while null each call builds a
		/// fresh real API.
		/// </summary>
		private static IObsaDexStorageApi _apiForTesting;

		/// <summary>
		/// Sets the API to return from ApiFactory. Useful for unit testing
		/// </summary>
		public static void SetObsaDexStorageApi(IObsaDexStorageApi api)
		{
			_apiForTesting = api;
		}

		public static IObsaDexStorageApi GetObsaDexStorageApiWithThreading(IOauth2AccessTokenProvider accessTokenProvider, string baseUrl, HttpClient httpClient)
		{
			return GetObsaDexStorageApi(accessTokenProvider, baseUrl, httpClient);
		}

		public static IObsaDexStorageApi GetObsaDexStorageApiWithoutThreading(IOauth2AccessTokenProvider accessTokenProvider, string baseUrl, HttpClient httpClient)
		{
			return GetObsaDexStorageApi(accessTokenProvider, baseUrl, httpClient);
		}

		private static IObsaDexStorageApi GetObsaDexStorageApi(IOauth2AccessTokenProvider accessTokenProvider, string baseUrl, HttpClient httpClient)
		{
			if (_apiForTesting != null)
			{
				return _apiForTesting;
			}

			return new ObsaDexStorageApi(accessTokenProvider, baseUrl, httpClient);
		}
	}
}
