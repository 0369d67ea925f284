using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.OAuth
{
	/// <summary>
	/// Get an access token using a OAuth2 authorization code
	/// </summary>
	public class SimpleAccessTokenProvider : AbstractTokenProvider
	{
		protected readonly Uri _redirectUrl;

		private string _authCode;

		/// <summary>
		/// Construct
		/// </summary>
		/// <param name="authCode">Auth Code</param>
		/// <param name="config">Client config</param>
		/// <param name="httpClient">A instance of HttpClient that we can use to make HTTP requests</param>
		public SimpleAccessTokenProvider(string authCode, AccessTokenRequestConfig config, HttpClient httpClient) : base(config, httpClient)
		{
			_authCode = authCode;
			_redirectUrl = config.RedirectUri;
		}

		/// <summary>
		/// Construct
		/// </summary>
		/// <param name="authCode">Auth Code</param>
		/// <param name="config">Client config</param>
		/// <param name="redirectUri">The redirect URI of your application. This was provided when you requested your authentication code</param>
		/// <param name="httpClient">A instance of HttpClient that we can use to make HTTP requests</param>
		public SimpleAccessTokenProvider(string authCode, OAuthClientConfig config, Uri redirectUri, HttpClient httpClient) : base(config, httpClient)
		{
			_authCode = authCode;
			_redirectUrl = redirectUri;
		}

		protected async Task<ObsaDexAccessToken> GetObsaDexAccessTokenWithAuthCodeAsync(string authCode)
		{
			var tokenRequest = new TokenRequest
			{
				Code = authCode,
				ClientId = _clientId,
				ClientSecret = _clientSecret,
				GrantType = "authorization_code",
				RedirectUrl = _redirectUrl.AbsoluteUri,
				Scopes = _scopes
			};

			try
			{
				var tokenResponse = await HttpClient.ExecuteFormDataRequestAsync<TokenResponse>(
					_accessTokenUrl,
					tokenRequest.ToFormData(ScopesDelimiter),
					timeout: Timeout)
					.ConfigureAwait(false);
				using (tokenResponse)
				{
					HandleErrorsFromResponse(tokenResponse.Response.Content.AsString());
					return ObsaDexAccessTokenHelper.ConvertFromStsTokenResponseBody(tokenResponse.Body);
				}

			}
			catch (HttpOperationException ex)
			{
				HandleErrorsFromResponse(ex.Response.Content);
				throw new UnexpectedServerResponseException("Unexpected response. Response Content: " + ex.Response.Content, ex);
			}
		}

		protected override async Task<ObsaDexAccessToken> GetObsaDexAccessTokenAsync()
		{
			var token = await GetObsaDexAccessTokenWithAuthCodeAsync(_authCode).ConfigureAwait(false);
			_authCode = null;
			return token;
		}
	}
}
