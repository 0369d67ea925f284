using System;
using System.Linq;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;

namespace ObsaDex.CloudServices.Api.OAuth
{
	/// <summary>
	/// OAuth2 Token model
	/// </summary>
	public class ObsaDexAccessToken : ObsaDexPublicClientSafeAccessToken
	{
		/// <summary>
		/// The refresh token that can be used to obtain a new <see cref="AccessToken"/> when the current <see cref="AccessToken"/> expires.
		/// </summary>
		public string RefreshToken { get; set; }

		/// <summary>
		/// Convert to <see cref="ObsaDexAccessToken"/> to a client-safe token, excluding the RefreshToken.
		/// This should be used when giving the token to an untrusted client.
		/// </summary>
		/// <returns>Client safe token</returns>
		public ObsaDexPublicClientSafeAccessToken ToPublicClientSafeAccessToken()
		{
			if (!ApiScopes.IsClientSafeScope(Scope))
			{
				throw new InvalidScopeException("Attempted to make client-safe access token with non-client-safe scope " + Scope);
			}

			return new ObsaDexPublicClientSafeAccessToken
			{
				AccessToken = AccessToken,
				CreationTime = CreationTime,
				DisplayName = DisplayName,
				EmailAddress = EmailAddress,
				ExpiresIn = ExpiresIn,
				IsActivated = IsActivated,
				Scope = Scope,
				ObsadexId = ObsadexId,
				TokenType = TokenType,
				ClientId = ClientId,
				ClientGroupId = ClientGroupId,

			};
		}
	}

	/// <summary>
	/// Models a client-safe access token that is safe to give to an untrusted client (like JavaScript running in your browser)
	/// </summary>
	public class ObsaDexPublicClientSafeAccessToken
	{
		/// <summary>
		/// The time the token was created
		/// </summary>
		/// <value>The creation time.</value>
		public DateTime CreationTime { get; set; }

		/// <summary>
		/// The scopes reflect the services that the access token can be used with and what actions an application can perform on behalf of the user
		/// </summary>
		/// <value>The scope.</value>
		public string Scope { get; set; }

		/// <summary>
		/// Returns true if <see cref="AccessToken"/> is expired
		/// </summary>
		/// <returns></returns>
		public bool IsExpired()
		{
			return WillBeExpiredIn(TimeSpan.Zero);
		}

		/// <summary>
		/// Returns true if <see cref="AccessToken"/> will be expired after the time span specified.
		/// </summary>
		/// <returns></returns>
		public bool WillBeExpiredIn(TimeSpan timeSpanInFutureToCheck)
		{
			return DateTime.Now.Add(timeSpanInFutureToCheck) >= CreationTime.AddSeconds(ExpiresIn);
		}

		/// <summary>
		/// The Bearer Token -- the value you'll send to each endpoint with the "Authorization: Bearer {AccessToken}" header
		/// </summary>
		/// <value>The access token.</value>
		public string AccessToken { get; set; }

		/// <summary>
		/// The token type. All responses return 'bearer'. Each request should pass the access token in the Authorization header as a Bearer token.
		/// </summary>
		/// <value>The type of the token.</value>
		public string TokenType { get; set; }

		/// <summary>
		/// The number of seconds until this token will expire. You should store the access token so you can use the cached value and not make an unnecessary request.
		/// </summary>
		/// <value>The expires in.</value>
		public int ExpiresIn { get; set; }

		/// <summary>
		/// The ObsaDex ID of the authenticated user.
		/// </summary>
		/// <value>The obsadex identifier.</value>
		public string ObsadexId { get; set; }

		/// <summary>
		/// The email address associated with authenticated user.
		/// </summary>
		/// <value>The email address.</value>
		public string EmailAddress { get; set; }

		/// <summary>
		/// The display name of the authenticated user.
		/// </summary>
		/// <value>The display name.</value>
		public string DisplayName { get; set; }

		/// <summary>
		/// States if the user has activated their account.
		/// </summary>
		/// <value>The activation state.</value>
		public string IsActivated { get; set; }

		/// <summary>
		/// Client ID that was used to create the token.
		/// </summary>
		/// <value>The client identifier.</value>
		public string ClientId { get; set; }

		/// <summary>
		/// Client Group ID that was used to create the token.
		/// </summary>
		/// <value>The client group identifier.</value>
		public string ClientGroupId { get; set; }
	}

	public static class ObsaDexAccessTokenHelper
	{
		private const string obsaDexIdClaimType = "obsadex_id";
		private const string emailClaimType = "email";
		private const string nameClaimType = "name";
		private const string isActivatedClaimType = "is_activated";
		private const string clientIdClaimType = "client_id";
		private const string clientGroupIdClaimType = "client_group_id";

		public static ObsaDexAccessToken ConvertFromStsTokenResponseBody(TokenResponse tokenResponse)
		{
			JwtSecurityToken jwt = new JwtSecurityToken(tokenResponse.AccessToken);

			string obsaDexId = jwt.Payload.Claims.FirstOrDefault(c => c.Type.Contains(obsaDexIdClaimType))?.Value ?? tokenResponse.ObsaDexId;
			string email = jwt.Payload.Claims.FirstOrDefault(c => c.Type.Contains(emailClaimType))?.Value ?? tokenResponse.EmailAddress;
			string displayName = jwt.Payload.Claims.FirstOrDefault(c => c.Type.Contains(nameClaimType))?.Value ?? tokenResponse.DisplayName;
			string isActivated = jwt.Payload.Claims.FirstOrDefault(c => c.Type.Contains(isActivatedClaimType))?.Value ?? tokenResponse.IsActivated;
			string clientId = jwt.Payload.Claims.FirstOrDefault(c => c.Type.Contains(clientIdClaimType))?.Value; // Don't check response because this doesn't return in response
			string clientGroupId = jwt.Payload.Claims.FirstOrDefault(c => c.Type.Contains(clientGroupIdClaimType))?.Value; // Don't check response because this doesn't return in response

			return new ObsaDexAccessToken
			{
				CreationTime = DateTime.Now,
				AccessToken = tokenResponse.AccessToken,
				ExpiresIn = tokenResponse.ExpiresIn,
				IsActivated = isActivated,
				RefreshToken = tokenResponse.RefreshToken,
				TokenType = tokenResponse.TokenType,
				ObsadexId = obsaDexId,
				EmailAddress = email,
				DisplayName = displayName,
				ClientId = clientId,
				ClientGroupId = clientGroupId,
				Scope = tokenResponse.Scope?.Replace(' ', ',') // OAuth2 outputs comma delimited scopes, they are space delimited in jwt
			};
		}
	}
}
