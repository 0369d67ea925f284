using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.Apis.Upload
{
	public class Thumbnail : IThumbnail
	{
		public string FileId { get; set; }
		public string FileName { get; set; }
		public string Folder { get; set; }
		public string Url { get; }
		public double TimeOffsetInSeconds { get; set; }
		public int Height { get; set; }
		public int Width { get; set; }
		public int MinDimension { get; set; }

		public Thumbnail(string url)
		{
			Url = url;
		}

		public async Task<bool> IsReadyAsync(HttpClient httpClient)
		{
			try
			{
				using (var response = await httpClient.ExecuteRequestAsync(new Uri(Url), HttpMethod.Head).ConfigureAwait(false))
				{
					return response.Response.StatusCode == HttpStatusCode.OK;
				}
			}
			catch (Microsoft.Rest.HttpOperationException)
			{
				//If we get a 404 our operation will throw an exception for whatever reason so catch it and return false.
				return false;
			}

		}
	}
}
