/*
 * Looks up a user account by reading that user's default profile and turning its keys into an
 * ObsaDexUser. The profile API is built lazily from the stored token provider, URL and HTTP client
 * unless one is injected first. Failures from the profile call and missing profile keys are
 * rewrapped as this layer's exception types.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.Apis.Profile;
using ObsaDex.CloudServices.Api.Models;
using ObsaDex.CloudServices.Api.OAuth;

namespace ObsaDex.CloudServices.Api.Clients.Account
{
	public class AccountClient : IAccountClient
	{
		private readonly IOauth2AccessTokenProvider _accessTokenProvider;
		private readonly string _accountUrl;
		
		private IProfileApi _profileApi;
		private HttpClient _httpClient;

		public IProfileApi ProfileApi
		{
			get
			{
				// The API is created on first read, so any replacement must be injected before the
				// first lookup.
				return _profileApi ?? (_profileApi = new ProfileApi(_accessTokenProvider, _accountUrl, _httpClient));
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				// Once the field is set, by injection or by lazy creation, it cannot change.
				if (_profileApi != null)
					throw new InvalidOperationException("Cannot set the ProfileApi for this instance after it has already been set");

				_profileApi = value;
			}
		}

		public HttpClient HttpClient
		{
			get => _httpClient;
			set => _httpClient = value ?? throw new ArgumentNullException(nameof(value));
		}

		public AccountClient(IOauth2AccessTokenProvider tokenProvider, string accountUrl, HttpClient httpClient)
		{
			_httpClient = httpClient;
			_accessTokenProvider = tokenProvider;
			_accountUrl = accountUrl;
		}

		public async Task<ObsaDexUser> GetUserForObsaDexIdAsync(string obsaDexId)
		{
			var profileTask = ProfileApi.GetProfileAsync(obsaDexId, UserProfile.DefaultProfileName);
			UserProfile defaultProfile = null;
			// Unauthorized and profile-not-found errors are wrapped whether thrown directly or as
			// the inner exception of another error; any other exception passes through unchanged.
			try
			{
				defaultProfile = await profileTask.ConfigureAwait(false);
			}
			catch (Exception ex) when (ex is UnauthorizedException || ex is ProfileNotFoundException)
			{
				throw new ProfileApiException($"Failed to get default profile for user {obsaDexId}", ex);
			}
			catch (Exception ex) when (ex.InnerException is UnauthorizedException || ex.InnerException is ProfileNotFoundException)
			{
				// The inner exception becomes the cause, and the outer wrapper is dropped.
				throw new ProfileApiException($"Failed to get default profile for user {obsaDexId}", ex.InnerException);
			}

			return ParseResultAndGetUser(obsaDexId, defaultProfile);
		}

		private static ObsaDexUser ParseResultAndGetUser(string obsaDexId, UserProfile defaultProfile)
		{
			try
			{
				// IsActivated must parse as a boolean, ignoring case, so "True" works but "yes"
				// throws ProfileApiException, which the KeyNotFoundException catch below does not
				// handle. A missing IsActivated or Email key becomes AccountClientAccessException,
				// while DisplayName falls back to an empty string.
				var parsed = Boolean.TryParse(defaultProfile.Data[UserProfile.DefaultKeys.IsActivated].AsType<string>(), out bool isActivated);
				if (!parsed)
				{
					throw new ProfileApiException($"Failed to get IsActivated key from user {obsaDexId}'s profile");
				}

				return new ObsaDexUser()
				{
					ObsaDexId = obsaDexId,
					DisplayName = defaultProfile.Data.ContainsKey(UserProfile.DefaultKeys.DisplayName) ?
					defaultProfile.Data[UserProfile.DefaultKeys.DisplayName].AsType<string>() :
					string.Empty,
					EmailAddress = defaultProfile.Data[UserProfile.DefaultKeys.Email].AsType<string>(),
					IsActivated = isActivated,
				};
			}
			catch (KeyNotFoundException ex)
			{
				throw new AccountClientAccessException($"Account key not found - check that you can access private profile keys for this user {obsaDexId}", ex);
			}
		}
	}
}
