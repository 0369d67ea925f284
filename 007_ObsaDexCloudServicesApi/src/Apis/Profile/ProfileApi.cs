/*
 * Client for a remote user-profile service. Each public method builds a URL under the account
 * site's /api/v1/ path and sends it through the ExecuteRequestAsync extension on the HttpClient
 * property, with the OAuth2 token provider. It then turns the JSON reply into UserProfile objects.
 * Multi-profile and multi-user reads go through ParseProfileQueryResponse, which groups per-key
 * item arrays into profiles by name; the single-profile GET parses a flat object instead. Writes
 * turn a profile back into a plain dictionary body via DataAsJson. Every request passes
 * TranslateException, so HTTP status failures reach callers as profile-specific exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.Apis.Presentation;
using ObsaDex.CloudServices.Api.Apis.Profile;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.Apis.Profile {
	public class ProfileApi : IProfileApi {
		public static readonly string ProfileApiVersionPath = "/api/v1/";
		public static readonly string DefaultProfileName = "default";

		/// <summary>
		/// Can be swapped after construction, and the setter rejects null; every request in this
		/// class reads the client through this property rather than the field.
		/// </summary>
		public HttpClient HttpClient {
			get => _httpClient;
			set => _httpClient = value ?? throw new ArgumentNullException(nameof(value));
		}
		private readonly IOauth2AccessTokenProvider _accessTokenProvider;
		private readonly Uri _profileApiBaseUrl;
		private HttpClient _httpClient;

		public ProfileApi(IOauth2AccessTokenProvider accessTokenProvider, string accountSiteUrl, HttpClient httpClient) {
			_httpClient = httpClient;
			_accessTokenProvider = accessTokenProvider;
			_profileApiBaseUrl = new Uri(new Uri(accountSiteUrl), ProfileApiVersionPath);
		}

		public async Task CreateProfileAsync(UserProfile userProfile) {
			// For ObsaDexId "u1" and ProfileName "default" the target is
			// .../api/v1/profiles/u1/default.
			var requestUri = new Uri(_profileApiBaseUrl, $"profiles/{userProfile.ObsaDexId}/{userProfile.ProfileName}");
			// Round-trips through JSON so that String items become strings and Array items become
			// string lists in the body object.
			var profileData = JsonConvert.DeserializeObject<Dictionary<string, object>>(userProfile.DataAsJson());
			// No response data is needed, so the response is disposed at once; a failed status
			// arrives as the exception built by TranslateException.
			using (await HttpClient.ExecuteRequestAsync(requestUri, HttpMethod.Post, profileData, _accessTokenProvider, exceptionTranslator: TranslateException).ConfigureAwait(false))
			{
			}
		}

		public async Task<UserProfile> GetProfileAsync(string obsaDexId, string profileName) {
			if(string.IsNullOrWhiteSpace(obsaDexId)) {
				throw new ArgumentException("ObsaDex ID cannot be null or empty", nameof(obsaDexId));
			}

			if(string.IsNullOrWhiteSpace(profileName)) {
				throw new ArgumentException("Profile name cannot be null or empty", nameof(profileName));
			}

			// profiles/{obsaDexId}/{profile}
			var requestUri = new Uri(_profileApiBaseUrl, $"profiles/{obsaDexId}/{profileName}");
			using(var response = await HttpClient.ExecuteRequestAsync(requestUri, HttpMethod.Get, accessTokenProvider: _accessTokenProvider, exceptionTranslator: TranslateException).ConfigureAwait(false)) {
				var profileContent = JObject.Parse(response.Body);
				// "me" matches in any letter case here; the real id is taken from the body so the
				// returned profile carries it, and if the body has no obsaDexId the profile keeps
				// "me".
				if(obsaDexId.ToLowerInvariant() == "me" && profileContent.TryGetValue("obsaDexId", out var foundId)) {
					obsaDexId = foundId.ToString();
				}
				var profile = new UserProfile(obsaDexId, profileName);
				// Every top-level property of the reply becomes one profile item under its own
				// name.
				foreach(var itemKvp in profileContent) {
					var itemKey = itemKvp.Key;
					var itemValue = AsProfileItem(itemKvp.Value);
					profile.Data.Add(itemKey, itemValue);
				}
				return profile;
			}
		}

		public async Task<UserProfile> GetProfileByEmailAsync(string emailAddress, string profileName) {
			if(string.IsNullOrWhiteSpace(emailAddress)) {
				throw new ArgumentException("Email address cannot be null or whitespace", nameof(emailAddress));
			}
			if(string.IsNullOrWhiteSpace(profileName)) {
				throw new ArgumentException("Profile name cannot be null or whitespace", nameof(profileName));
			}

			// Reuses the batch email endpoint with a single email and a single profile name.
			var data = await GetProfilesByEmailAddressForMultipleUsersAsync(new List<string> { emailAddress }, new List<string> { profileName }).ConfigureAwait(false);
			// SingleOrDefault throws if the reply holds more than one user, or more than one
			// profile for that user; an empty result becomes ProfileNotFoundException below.
			var profiles = data.Values.SingleOrDefault();
			var profileForEmail = profiles?.SingleOrDefault();
			if(profileForEmail == null) {
				throw new ProfileNotFoundException($"No profile named: {profileName} found for user with email: {emailAddress}");
			}
			return profileForEmail;
		}

		/// <summary>
		/// Returns one user's profiles keyed by profile name; the optional filters narrow which
		/// profiles and which item keys the service returns.
		/// </summary>
		public async Task<Dictionary<string, UserProfile>> GetProfilesAsync(string obsaDexId, IEnumerable<string> profileNames = null, IEnumerable<string> keys = null) {
			if(string.IsNullOrWhiteSpace(obsaDexId)) {
				throw new ArgumentException("ObsaDex ID cannot be null or empty", nameof(obsaDexId));
			}

			var requestUri = new Uri(_profileApiBaseUrl, $"profiles/{obsaDexId}"); // GET /profiles/{obsaDexId}
			if(profileNames != null && profileNames.Any()) {
				// Filters travel as comma-joined query values, e.g. profiles=default,work.
				requestUri = requestUri.AddQueryString("profiles", string.Join(",", profileNames));
			}
			if(keys != null && keys.Any()) {
				requestUri = requestUri.AddQueryString("keys", string.Join(",", keys));
			}

			using(var response = await HttpClient.ExecuteRequestAsync(requestUri, HttpMethod.Get, accessTokenProvider: _accessTokenProvider, exceptionTranslator: TranslateException).ConfigureAwait(false)) {
				var results = ParseProfileQueryResponse(response.Body);
				// Only the exact lowercase "me" is resolved, and the reply must contain exactly
				// one user or Single throws.
				if(obsaDexId == "me") {
					// Support query API using 'me' for the user's ObsaDexId
					obsaDexId = results.Keys.Single();
				}
				if(!results.ContainsKey(obsaDexId)) {
					throw new ProfileNotFoundException($"No profile found for obsaDexId {obsaDexId}");
				}
				// ParseProfileQueryResponse merges items by profile name, so each name appears
				// once and ToDictionary meets no duplicate key.
				return results[obsaDexId].ToDictionary(p => p.ProfileName, p => p);
			}
		}

		/// <summary>
		/// Batch lookup via POST with the ids comma-joined in the body, e.g. "u1,u2". An empty or
		/// null id list is rejected before any request is made.
		/// </summary>
		public async Task<Dictionary<string, List<UserProfile>>> GetProfilesByObsaDexIdForMultipleUsersAsync(IEnumerable<string> obsaDexIds, IEnumerable<string> profileNames = null, IEnumerable<string> keys = null) {
			if(obsaDexIds == null || !obsaDexIds.Any()) {
				throw new ArgumentException("must specify at least one obsaDexId to look up", nameof(obsaDexIds));
			}

			var requestUri = new Uri(_profileApiBaseUrl, "profiles");
			var requestBody = new Dictionary<string, object>() { { "obsaDexIds", string.Join(",", obsaDexIds) } };
			if(profileNames != null && profileNames.Any()) {
				requestBody["profiles"] = string.Join(",", profileNames);
			}
			if(keys != null && keys.Any()) {
				requestBody["keys"] = string.Join(",", keys);
			}

			using(var response = await HttpClient.ExecuteRequestAsync(requestUri, HttpMethod.Post, requestBody, _accessTokenProvider, exceptionTranslator: TranslateException).ConfigureAwait(false)) {
				return ParseProfileQueryResponse(response.Body);
			}
		}

		/// <summary>
		/// Same body shape as the id lookup, but the result is keyed by the obsaDexId in each reply
		/// object, not by email address.
		/// </summary>
		public async Task<Dictionary<string, List<UserProfile>>> GetProfilesByEmailAddressForMultipleUsersAsync(IEnumerable<string> emailAddresses, IEnumerable<string> profileNames = null, IEnumerable<string> keys = null) {
			if(emailAddresses == null || !emailAddresses.Any()) {
				throw new ArgumentException("must specify at least one emailAddress to look up", nameof(emailAddresses));
			}

			var requestUri = new Uri(_profileApiBaseUrl, "profiles"); // POST /profiles
			var requestBody = new Dictionary<string, object>() {
				{ "emailAddresses", string.Join(",", emailAddresses) }
			};
			if(profileNames != null && profileNames.Any()) {
				requestBody["profiles"] = string.Join(",", profileNames);
			}
			if(keys != null && keys.Any()) {
				requestBody["keys"] = string.Join(",", keys);
			}

			using(var response = await HttpClient.ExecuteRequestAsync(requestUri, HttpMethod.Post, requestBody, _accessTokenProvider, exceptionTranslator: TranslateException).ConfigureAwait(false)) {
				return ParseProfileQueryResponse(response.Body);
			}
		}

		public async Task UpsertProfileAsync(UserProfile userProfile) {
			var requestUri = new Uri(_profileApiBaseUrl, $"profiles/{userProfile.ObsaDexId}/{userProfile.ProfileName}");
			var profileData = JsonConvert.DeserializeObject<Dictionary<string, object>>(userProfile.DataAsJson());
			// Builds the PATCH method by name; the body holds only the profile's current items.
			var patch = new HttpMethod("PATCH");
			using (await HttpClient.ExecuteRequestAsync(requestUri, patch, profileData, _accessTokenProvider, exceptionTranslator: TranslateException).ConfigureAwait(false))
			{
			}
		}

		public async Task<bool> DeleteProfileAsync(UserProfile userProfile) => await DeleteProfileAsync(userProfile.ObsaDexId, userProfile.ProfileName).ConfigureAwait(false);

		/// <summary>
		/// Returns true on success and false when the service answers 404 (translated to
		/// ProfileNotFoundException); any other failure propagates.
		/// </summary>
		public async Task<bool> DeleteProfileAsync(string obsaDexId, string profileName) {   // DELETE /profiles/:userId/:profileName
			var requestUri = new Uri(_profileApiBaseUrl, $"profiles/{obsaDexId}/{profileName}");
			try {
				using (await HttpClient.ExecuteRequestAsync(requestUri, HttpMethod.Delete, accessTokenProvider: _accessTokenProvider, exceptionTranslator: TranslateException).ConfigureAwait(false))
				{
				}
				return true;
			} catch(ProfileNotFoundException) {
				return false;
			}
		}

		/// <summary>
		/// Accepts either a JSON array of user objects or a single user object. In each object,
		/// every key other than obsaDexId maps to an array of {profile, value} entries, e.g.
		/// {"obsaDexId":"u1","displayName":[{"profile":"default","value":"Ann"}]} yields u1 -&gt;
		/// [default with displayName=Ann].
		/// </summary>
		private static Dictionary<string, List<UserProfile>> ParseProfileQueryResponse(string responseContent) {
			JArray responseArray;
			try {
				responseArray = JArray.Parse(responseContent);
			} catch(JsonReaderException) {
				responseArray = new JArray();
				responseArray.Add(JObject.Parse(responseContent));
			}
			var profilesByUser = new Dictionary<string, List<UserProfile>>();
			foreach(JObject responseObject in responseArray) {
				var obsaDexId = responseObject["obsaDexId"].Value<string>();
				// A repeated obsaDexId in the array resets that user's list, so only the last
				// object for that id survives.
				profilesByUser[obsaDexId] = new List<UserProfile>();

				foreach(var descendant in responseObject) {
					var descendantKey = descendant.Key;
					if(descendant.Key == "obsaDexId") {
						continue;
					}

					// Each entry must be an object with "profile" and "value" fields.
					foreach(JObject item in descendant.Value) {
						var profileName = item["profile"].Value<string>();
						var itemValue = AsProfileItem(item["value"]);
						// Items for the same profile name are gathered into one UserProfile,
						// created on first sight.
						var profile = profilesByUser[obsaDexId].SingleOrDefault(p => p.ProfileName == profileName);
						if(profile == null) {
							profile = new UserProfile(obsaDexId, profileName);
							profilesByUser[obsaDexId].Add(profile);
						}
						// Two entries for the same profile under one key make Add throw.
						profile.Data.Add(descendantKey, itemValue);
					}
				}
			}
			return profilesByUser;
		}

		/// <summary>
		/// Arrays are kept as compact JSON text tagged Array, e.g. ["a","b"]; any other token is
		/// read as a string and tagged String.
		/// </summary>
		private static ProfileItem AsProfileItem(JToken itemValue) {
			string valueString;
			ProfileItemType itemType;
			if(itemValue.Type == JTokenType.Array) {
				// Value is a collection, keep it as compact JSON text
				itemType = ProfileItemType.Array;
				valueString = itemValue.ToString(Formatting.None);
			} else {
				// Value is not a collection, treat as an opaque string
				itemType = ProfileItemType.String;
				valueString = itemValue.Value<string>();
			}

			return new ProfileItem(valueString, itemType);
		}

		/// <summary>
		/// Maps the HTTP status to an exception, using the response body as the message and keeping
		/// the original as the inner exception: 409 to ProfileAlreadyExistsException, 401 to
		/// UnauthorizedException, 404 to ProfileNotFoundException.
		/// </summary>
		private static Exception TranslateException(Microsoft.Rest.HttpOperationException ex) {
			switch(ex.Response.StatusCode) {
			case HttpStatusCode.Conflict:
				return new ProfileAlreadyExistsException(ex.Response.Content, ex);
			case HttpStatusCode.Unauthorized:
				return new UnauthorizedException(ex.Response.Content, ex);
			case HttpStatusCode.NotFound:
				return new ProfileNotFoundException(ex.Response.Content, ex);
			// 400, 402, 403 and any unlisted status all become the general ProfileApiException.
			case HttpStatusCode.BadRequest:
			case HttpStatusCode.PaymentRequired:
			case HttpStatusCode.Forbidden:
			default:
				return new ProfileApiException(ex.Response.Content, ex);
			}
		}

	}
}
