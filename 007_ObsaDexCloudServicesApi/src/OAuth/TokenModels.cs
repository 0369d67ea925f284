using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace ObsaDex.CloudServices.Api.OAuth {

	public class ScopesDelimiters
	{
		public static string Comma => ",";
		public static string Space => " ";
	}

	internal class TokenRequest
	{
		/// <summary>
		/// The refresh_token when TC_OAUTH_GRANT_TYPE is 'refresh_token'
		/// </summary>
		public string RefreshToken { get; set; }

		/// <summary>
		/// The Authorization Code when TC_OAUTH_GRANT_TYPE is 'authorization_code'
		/// </summary>
		public string Code { get; set; }

		/// <summary>
		/// Your ObsaDex Client ID
		/// </summary>
		public string ClientId { get; set; }

		/// <summary>
		/// Your ObsaDex Client Secret 
		/// </summary>
		public string ClientSecret { get; set; }

		/// <summary>
		/// The OAuth2 grant type: authorization_code, refresh_token, or obsadex_id
		/// </summary>
		public string GrantType { get; set; }

		/// <summary>
		/// An array of all the scopes your client can access
		/// </summary>
		public IEnumerable<string> Scopes { get; set; }

		/// <summary>
		/// The ObsaDex ID of a user. (Used with obsadex_id grant-type.)
		/// </summary>
		public string ObsaDexId { get; set; }

		/// <summary>
		/// The email address of a ObsaDex user. (Used with password grant-type.)
		/// </summary>
		public string Username { get; set; }

		/// <summary>
		/// The ObsaDex account password of a ObsaDex user. (Used with password grant-type.)
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// A JSON Web Token from /signin used for signin using ObsaDex Accounts. (Used with signin_token grant-type.)
		/// </summary>
		public string SigninToken { get; set; }

		/// <summary>
		/// The exact URL of your redirect endpoint. This is only required if the URI is encoded in the authentication code.
		/// </summary>
		public string RedirectUrl { get; set; }

		/// <summary>
		/// The verifier for the PKCE flow, required if ClientSecret is null
		/// </summary>
		public string CodeVerifier { get; set; }

		/// <summary>
		/// The audience for the resulting Auth0 token
		/// </summary>
		public string Audience { get; set; }

		public IEnumerable<KeyValuePair<string, string>> ToFormData(string scopesDelimiter = null)
		{
			if (!string.IsNullOrWhiteSpace(RefreshToken))
			{
				yield return new KeyValuePair<string, string>("refresh_token", RefreshToken);
			}

			if (!string.IsNullOrWhiteSpace(Code))
			{
				yield return new KeyValuePair<string, string>("code", Code);
			}

			if (!string.IsNullOrWhiteSpace(ClientId))
			{
				yield return new KeyValuePair<string, string>("client_id", ClientId);
			}

			if (!string.IsNullOrWhiteSpace(ClientSecret))
			{
				yield return new KeyValuePair<string, string>("client_secret", ClientSecret);
			}

			if (!string.IsNullOrWhiteSpace(GrantType))
			{
				yield return new KeyValuePair<string, string>("grant_type", GrantType);
			}

			if (Scopes != null && Scopes.Any())
			{
				yield return new KeyValuePair<string, string>("scope", string.Join(scopesDelimiter ?? ScopesDelimiters.Comma, Scopes));
			}

			if (!string.IsNullOrWhiteSpace(ObsaDexId))
			{
				yield return new KeyValuePair<string, string>("obsadex_id", ObsaDexId);
			}

			if (!string.IsNullOrWhiteSpace(Username))
			{
				yield return new KeyValuePair<string, string>("username", Username);
			}

			if (!string.IsNullOrWhiteSpace(Password))
			{
				yield return new KeyValuePair<string, string>("password", Password);
			}

			if (!string.IsNullOrWhiteSpace(SigninToken))
			{
				yield return new KeyValuePair<string, string>("signin_token", SigninToken);
			}

			if (!string.IsNullOrWhiteSpace(RedirectUrl))
			{
				yield return new KeyValuePair<string, string>("redirect_uri", RedirectUrl);
			}
			if (!string.IsNullOrWhiteSpace(CodeVerifier))
			{
				yield return new KeyValuePair<string, string>("code_verifier", CodeVerifier);
			}
			if (!string.IsNullOrWhiteSpace(Audience))
			{
				yield return new KeyValuePair<string, string>("audience", Audience);
			}
		}
	}

	/// <summary>
	/// Model of the data returned from ObsaDex STS's /token endpoint
	/// </summary>
	[DataContract]
	public class TokenResponse
	{
		[DataMember(Name = "access_token")]
		public string AccessToken { get; set; }

		[DataMember(Name = "refresh_token")]
		public string RefreshToken { get; set; }

		[DataMember(Name = "scope")]
		public string Scope { get; set; }

		[DataMember(Name = "expires_in")]
		public int ExpiresIn { get; set; }

		[DataMember(Name = "token_type")]
		public string TokenType { get; set; }

		[Obsolete("This property is only available in legacy ObsaDex STS tokens")]
		[DataMember(Name = "obsadex_id")]
		public string ObsaDexId { get; set; }

		[Obsolete("This property is only available in legacy ObsaDex STS tokens")]
		[DataMember(Name = "email_address")]
		public string EmailAddress { get; set; }

		[Obsolete("This property is only available in legacy ObsaDex STS tokens")]
		[DataMember(Name = "email")]
		public string Email { get; set; }  // Deprecated, replaced by EmailAddress

		[Obsolete("This property is only available in legacy ObsaDex STS tokens")]
		[DataMember(Name = "is_activated")]
		public string IsActivated { get; set; }

		[Obsolete("This property is only available in legacy ObsaDex STS tokens")]
		[DataMember(Name = "display_name")]
		public string DisplayName { get; set; }
	}
}
