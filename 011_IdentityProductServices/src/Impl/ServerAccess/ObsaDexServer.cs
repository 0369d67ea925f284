/*
 * Handles sign-in and profile calls to the cloud account server: it exchanges an authorization
 * code for a token, refreshes a stored token, loads the user's profile, and fetches or sends a
 * survey. Each server call first gets an HTTP client from the factory. It then builds an OAuth
 * client config or access-token provider from the stored credentials. Methods that act for a
 * signed-in user go through RefreshAccessTokenAsync, which copies any refreshed token into the
 * profile passed in, so later calls with that profile reuse it. Cloud types are mapped to the
 * app's model types by the private Convert overloads.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using Identity.Product.Services.Impl.ServerUri;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.Utils;
using ObsaDex.CloudServices.Api.Apis.Profile;
using ObsaDex.CloudServices.Api.OAuth;
using JwtAccessToken = Identity.Product.Services.Model.Token;
using Profile = Identity.Product.Services.Impl.ServerAccess.Profile;
using UserProfile = Identity.Product.Services.Model.UserProfile;
using CloudUserProfile = ObsaDex.CloudServices.Api.Apis.Profile.UserProfile;

namespace Identity.Product.Services.Impl.ServerAccess
{
	/// <summary>
	/// Serves both as the server-access implementation and as the connection check; it keeps no
	/// state beyond the three injected dependencies.
	/// </summary>
	internal sealed class ObsaDexServer : IServerAccess, IConnection
	{
		/// <summary>
		/// Client credentials used both for code exchange and for building refresh providers.
		/// </summary>
		private readonly OAuth2Credentials _oauthCredentials;
		private readonly IJwtToModelTokenConverter _jwtConverter;
		private readonly IHttpClientFactory _httpClientFactory;

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "credentials", Justification = "This shouldn't be null - we're going to take a chance.")]
		public ObsaDexServer(OAuth2Credentials credentials, IJwtToModelTokenConverter jwtConverter, IHttpClientFactory httpClientFactory)
		{
			_oauthCredentials = credentials;
			_jwtConverter = jwtConverter;
			_httpClientFactory = httpClientFactory;
		}

		public bool Available()
		{
			return Connection.Available();
		}

		public async Task<JwtAccessToken> GetTokenAsync(string authcode, Uri redirectUri, string codeVerifier)
		{
			// A null verifier selects the plain code exchange; any non-null verifier, even an
			// empty one, takes the PKCE path.
			if(codeVerifier == null)
				return await GetIdentityTokenAsync(authcode, redirectUri);

			return await GetAuth0TokenAsync(authcode, redirectUri, codeVerifier);
		}

		private async Task<JwtAccessToken> GetAuth0TokenAsync(string authcode, Uri redirectUri, string codeVerifier)
		{
			var obsaDexOAuthClientConfig = OAuthObjectFactory.OAuthClientConfig(_oauthCredentials);
			var httpClient = _httpClientFactory.GetHttpClient();

			var provider = new SimplePkceAccessTokenProvider(authcode, obsaDexOAuthClientConfig, redirectUri, httpClient, codeVerifier);
			// This path maps the token through the injected converter, while the plain path below
			// uses the static Convert in this class.
			return _jwtConverter.Convert((await provider.GetAuthorizationHeadersAsync()).AccessToken);
		}

		private async Task<JwtAccessToken> GetIdentityTokenAsync(string authcode, Uri redirectUri)
		{
			var obsaDexOAuthClientConfig = OAuthObjectFactory.OAuthClientConfig(_oauthCredentials);
			var httpClient = _httpClientFactory.GetHttpClient();

			var result = new SimpleAccessTokenProvider(authcode, obsaDexOAuthClientConfig, redirectUri, httpClient);
			// Maps the returned token field by field through the internal Convert overload.
			return Convert((await result.GetAuthorizationHeadersAsync()).AccessToken);
		}

		public async Task<JwtAccessToken> GetTokenAsync( UserProfile profile )
		{
			// Refreshes the profile's token only if it has expired, then maps it; the mapping
			// itself is synchronous.
			return await ConvertAsync(await RefreshAccessTokenAsync(profile));
		}

		public async Task<User> GetUserAsync(UserProfile profile)
		{
			var accessToken = await RefreshAccessTokenAsync(profile);
			var httpClient = _httpClientFactory.GetHttpClient();
			var apiFactory = new ProfileApi( OAuthObjectFactory.AccessTokenProvider(accessToken, _oauthCredentials, httpClient), MyAccount.Instance.GetServerUriFromSettings().AbsoluteUri, httpClient);
			// A null or empty profile name falls back to the cloud API's default profile name.
			string profileName = (String.IsNullOrEmpty(profile.User.ProfileName) ? CloudUserProfile.DefaultProfileName : profile.User.ProfileName);
			// The id read here comes from profile.Token, which the refresh above may have just
			// overwritten.
			return Convert( await apiFactory.GetProfileAsync(profile.Token.ObsaDexId, profileName ));
		}

		private async Task<ObsaDexAccessToken> RefreshAccessTokenAsync(UserProfile profile)
		{
			ObsaDexAccessToken accessToken = OAuthObjectFactory.ObsaDexAccessToken(profile);

			// A network call happens only for an expired token; otherwise the token built from the
			// profile is returned unchanged.
			if (accessToken.IsExpired())
			{
				var httpClient = _httpClientFactory.GetHttpClient();
				var provider = OAuthObjectFactory.AccessTokenProvider(accessToken, _oauthCredentials, httpClient);
                var freshAccessToken = (await provider.GetAuthorizationHeadersAsync()).AccessToken;
				// Copying into profile.Token lets the caller's profile keep the refreshed token,
				// so the next call skips the refresh.
				profile.Token.Copy(Convert( freshAccessToken));
				return freshAccessToken;
			}
			return accessToken;
		}

		public async Task<Survey> GetSurveyAsync(ProductData product, UserProfile profile)
		{
			// A null list, an empty list, or a list whose only entry is blank yields an empty
			// Survey without any server call.
			if (product.SurveysWanted == null || product.SurveysWanted.Count == 0 || (product.SurveysWanted.Count == 1 && string.IsNullOrWhiteSpace(product.SurveysWanted[0])))
			{
				// No surveys wanted, return an empty survey
				return new Survey();
			}

			var accessToken = await RefreshAccessTokenAsync(profile);
			var httpClient = _httpClientFactory.GetHttpClient();

			var configuration = new Profile.ProfileApiConfiguration(OAuthObjectFactory.AccessTokenProvider(accessToken, _oauthCredentials, httpClient));
			var apiFactory = new Profile.ProfileApi(configuration, httpClient){BaseUrl = MyAccount.Instance.GetServerUriFromSettings().AbsoluteUri};

			// Only the first wanted survey id is requested; any further entries are ignored.
			return Convert( await apiFactory.SurveyAsync(product.SurveysWanted[0], profile.Token.ObsaDexId, product.Name));
		}

		public async Task<bool> SendSurveyAsync(ProductData product, UserProfile profile, bool optUserIntoEmailMarketing)
		{

			// Real surveys would be passed in automatically by the platform UI, it's ok if we don't have any.
			if (profile?.Survey?.SurveyResponses == null || profile.Survey?.SurveyResponses?.Count == 0)
			{
				// No survey supplied, nothing to do here.
				return false;
			}
			// Only a survey named "trial" is sent; any other name returns false before the token
			// is refreshed.
			if (profile.Survey.Name != "trial")
			{
				return false;
			}

			var accessToken = await RefreshAccessTokenAsync(profile);
			var httpClient = _httpClientFactory.GetHttpClient();

			var configuration = new Profile.ProfileApiConfiguration(OAuthObjectFactory.AccessTokenProvider(accessToken, _oauthCredentials, httpClient));
			var apiFactory = new Profile.ProfileApi(configuration, httpClient)
			{
				BaseUrl = MyAccount.Instance.GetServerUriFromSettings().AbsoluteUri
			};

			// Only the first response's question and answer are sent; Language is the two-letter
			// code of the UI culture, such as "en" for English.
			var body = new Profile.TrialSurveyRequestModel
			{
				QuestionText = profile.Survey.SurveyResponses[0].QuestionText,
				AnswerText 	 = profile.Survey.SurveyResponses[0].AnswerText,
				ClientId = product.Credentials.ClientIdentifier,
				Language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName,
				Product = product.Name,
				Platform = Platform.Windows.ToString(),
				OptUserIntoEmailMarketing = optUserIntoEmailMarketing
			};

			// The continuation may resume off the captured context, which is harmless because only
			// the return follows.
			await apiFactory.Survey2Async(body).ConfigureAwait(false);
			// True means the request completed without throwing.
			return true;
		}

		private static Survey Convert(Profile.SurveyControllerResponseModel surveyResponses)
		{
			// The survey id becomes the model's Name, and each response is copied in its original
			// order.
			var convertedSurvey = new Survey { Name = surveyResponses.SurveyId };

			foreach (var surveyResponse in surveyResponses.SurveyResponses)
			{
				convertedSurvey.SurveyResponses.Add(new SurveyResponse {AnswerText = surveyResponse.AnswerText, QuestionText = surveyResponse.QuestionText});
			}
			return convertedSurvey;
		}

		/// <summary>
		/// Synchronous version of the refresh. It blocks the calling thread on Result, so a failed
		/// refresh surfaces as an AggregateException.
		/// </summary>
		public void GetAccessToken(UserProfile profile)
		{
			ObsaDexAccessToken accessToken = OAuthObjectFactory.ObsaDexAccessToken(profile);
			var httpClient = _httpClientFactory.GetHttpClient();
			if (accessToken.IsExpired())
			{
				var provider = OAuthObjectFactory.AccessTokenProvider(accessToken, _oauthCredentials, httpClient);
				var result = provider.GetAuthorizationHeadersAsync().Result;
				profile.Token.Copy(Convert(result.AccessToken));
			}
		}

		private static User Convert(CloudUserProfile userProfile)
		{
			// Each field falls back to an empty string when its key is absent from the profile
			// data; ProfileName is copied directly.
			var displayName = userProfile.Data.ContainsKey(CloudUserProfile.DefaultKeys.DisplayName) ? userProfile.Data[CloudUserProfile.DefaultKeys.DisplayName].RawValue : string.Empty;
			var emailAddress = userProfile.Data.ContainsKey(CloudUserProfile.DefaultKeys.Email) ? userProfile.Data[CloudUserProfile.DefaultKeys.Email].RawValue : string.Empty;
			var firstName = userProfile.Data.ContainsKey(CloudUserProfile.DefaultKeys.FirstName) ? userProfile.Data[CloudUserProfile.DefaultKeys.FirstName].RawValue : string.Empty;
			var lastName = userProfile.Data.ContainsKey(CloudUserProfile.DefaultKeys.LastName) ? userProfile.Data[CloudUserProfile.DefaultKeys.LastName].RawValue : string.Empty;
			var picture = userProfile.Data.ContainsKey(CloudUserProfile.DefaultKeys.ProfilePictureUrl) ? userProfile.Data[CloudUserProfile.DefaultKeys.ProfilePictureUrl].RawValue : string.Empty;
			return new User
			{
				DisplayName = displayName,
				EmailAddress = emailAddress,
				FirstName = firstName,
				LastName = lastName,
				ProfileName = userProfile.ProfileName,
				ProfilePictureUrl = picture
			};
		}

		/// <summary>
		/// Wraps an already computed result in a completed task; no asynchronous work happens here.
		/// </summary>
		private static Task<JwtAccessToken> ConvertAsync(ObsaDexAccessToken token)
		{
			var tcs = new TaskCompletionSource<JwtAccessToken>();
			tcs.SetResult(Convert(token));
			return tcs.Task;
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Returning default")]
		internal static JwtAccessToken Convert(ObsaDexAccessToken token)
		{
			// A null token maps to a default token object instead of throwing.
			if (token == null)
			{
				return new JwtAccessToken();
			}

			bool isActivated;
			// TryParse leaves false for null or unparsable text; "True" or "true" gives true.
			bool.TryParse(token.IsActivated, out isActivated);

			return new JwtAccessToken
			{
				AccessToken = token.AccessToken,
				RefreshToken = token.RefreshToken,
				CreationTime = token.CreationTime,
				ExpiresIn = token.ExpiresIn,
				Scope = token.Scope,
				TokenType = token.TokenType,
				ObsaDexId = token.ObsadexId,
				IsActivated = isActivated
			};
		}

		[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification="Not really a nested class, is it?")]
		private enum Platform
		{
			Windows,
		}
	}
}
