/*
 * Checks an access token against the STS validate endpoint. IsValidAsync builds a
 * ValidateTokenRequest from the config and the token, and ToFormData turns it into form fields.
 * The reply counts as valid only when its JSON has no top-level "error" property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.OAuth {
	public static class TokenValidator
	{
		static readonly string _validateTokenPath = OAuthConstants.OAuthVersionPath + "Validate";

		/// <summary>
		/// Verify the access token is valid
		/// </summary>
		/// <param name="accessToken">Access token.</param>
		/// <param name="config">Access token request config.</param>
		/// <param name="httpClient">A instance of HttpClient that we can use to make HTTP requests</param>
		/// <returns>True if the token is valid in STS</returns>
		[Obsolete("This is only used to support legacy ObsaDex STS.")]
		public async static Task<bool> IsValidAsync(string accessToken, AccessTokenRequestConfig config, HttpClient httpClient)
		{
			var baseUri = new Uri(config.StsBaseUrl);
			// Relative resolution follows System.Uri rules, so a base URL whose path lacks a
			// trailing slash has its last segment replaced by the validate path.
			var fullUri = new Uri(baseUri, _validateTokenPath);
			// The raw client secret is not sent; client_secret carries the hash helper's output
			// over the secret followed by the access token.
			var validateTokenRequest = new ValidateTokenRequest
			{
				AccessToken = accessToken,
				GrantType = "authorization_code",
				ClientId = config.ClientId,
				Detail = false,
				ClientSecret = HashUtils.HashStringWithSHA512(config.ClientSecret + accessToken),
				Scopes = config.Scopes
			};
			var result = await httpClient.ExecuteFormDataRequestAsync<string>(fullUri, validateTokenRequest.ToFormData()).ConfigureAwait(false);
			using (result)
			{
				// A reply such as {"error":"invalid_token"} yields false; a body that is not a
				// JSON object makes JObject.Parse throw instead.
				var error = JObject.Parse(result.Body)["error"];
				return (error == null);
			}
		}
	}


	internal class ValidateTokenRequest
	{
		public string AccessToken { get; set; }
		public string ClientId { get; set; }
		public string ClientSecret { get; set; }
		public bool Detail { get; set; }
		public string GrantType { get; set; }
		public IEnumerable<string> Scopes { get; set; }


		public IEnumerable<KeyValuePair<string, string>> ToFormData()
		{
			// The detail field is always sent, unlike the others, and bool.ToString renders it as
			// "True" or "False", so IsValidAsync sends "False".
			yield return new KeyValuePair<string, string>("detail", Detail.ToString());
			if (!string.IsNullOrWhiteSpace(AccessToken))
			{
				yield return new KeyValuePair<string, string>("access_token", AccessToken);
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

			// Scopes are joined with commas, so ["a","b"] becomes "a,b".
			if (Scopes.Any())
			{
				yield return new KeyValuePair<string, string>("scope", string.Join(",", Scopes));
			}
		}
	}
}
