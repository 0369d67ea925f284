/*
 * Holds a base URL that is set once at construction and cannot change afterwards.
 */
namespace ObsaDex.CloudServices.Api.Apis
{
	public class ApiConfig
	{
		public string BaseUrl { get; }

		public ApiConfig(string baseUrl)
		{
			BaseUrl = baseUrl;
		}
	}
}
