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
	public class SimplePkceAccessTokenProvider : AbstractTokenProvider
	{
		protected readonly Uri _redirectUrl;
		private string _authCode;
		private readonly string _codeVerifier;

		protected override string ScopesDelimiter => ScopesDelimiters.Space;

		/// <summary>
		/// Construct
		/// </summary>
		/// <param name="authCode">Auth Code</param>
		/// <param name="config">Client config</param>
		/// <param name="httpClient">A instance of HttpClient that we can use to make HTTP requests</param>
		/// <param name="codeVerifier">PKCE Code verifier associated with the PKCE flow</param>
		public SimplePkceAccessTokenProvider(string authCode, AccessTokenRequestConfig config, HttpClient httpClient, string codeVerifier = null) : base(config, httpClient)
		{
			_authCode = authCode;
			_redirectUrl = config.RedirectUri;
			_codeVerifier = codeVerifier;
		}

		/// <summary>
		/// Construct
		/// </summary>
		/// <param name="authCode">Auth Code</param>
		/// <param name="config">Client config</param>
		/// <param name="redirectUri">The redirect URI of your application. This was provided when you requested your authentication code</param>
		/// <param name="httpClient">A instance of HttpClient that we can use to make HTTP requests</param>
		/// <param name="codeVerifier">PKCE Code verifier associated with the PKCE flow</param>
		public SimplePkceAccessTokenProvider(string authCode, OAuthClientConfig config, Uri redirectUri, HttpClient httpClient, string codeVerifier) : base(config, httpClient)
		{
			_authCode = authCode;
			_redirectUrl = redirectUri;
			_codeVerifier = codeVerifier;
		}

		protected async Task<ObsaDexAccessToken> GetObsaDexAccessTokenWithAuthCodeAsync(string authCode)
		{
			var tokenRequest = new TokenRequest
			{
				ClientId = _clientId,
				GrantType = "authorization_code",
				Scopes = _scopes,
				RedirectUrl = _redirectUrl.AbsoluteUri,
				Code = authCode,
				Audience = _audience,
			};
			if(_codeVerifier != null)
			{
				tokenRequest.CodeVerifier = _codeVerifier;
			}
			else
			{
				//When using the PKCE flow, client_id is required 
				//But client_secret is only sent if we didnt use PKCE (_codeVerifier is null)
				tokenRequest.ClientSecret = _clientSecret;
			}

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
