/*
 * Reads a token server error body and maps its raw "error" and "error_detail" strings to enum
 * values. AbstractTokenProvider calls Parse and chooses which exception to throw from the result.
 */
using Newtonsoft.Json;

namespace ObsaDex.CloudServices.Api.OAuth
{
    public class AccessTokenErrorResponse
    {
        [JsonProperty(PropertyName = "error")]
        public string ErrorRaw { get; set; }

        [JsonProperty(PropertyName = "error_detail")]
        public string ErrorDetailRaw { get; set; }

        public AccessTokenError Error { get; set; }

        public AccessTokenErrorDetail ErrorDetail { get; set; }

        public static AccessTokenErrorResponse Parse(string content)
        {
            // Null content becomes an empty string, and an empty body deserializes to null, so the
            // fallback gives an empty response instead of null.
            var response = JsonConvert.DeserializeObject<AccessTokenErrorResponse>(content ?? string.Empty)
                ?? new AccessTokenErrorResponse();

            // Unrecognized or missing error strings set nothing, so Error keeps the enum's default
            // value.
            switch (response.ErrorRaw)
            {
                case "invalid_request":
                    response.Error = AccessTokenError.InvalidRequest;
                    break;
                case "invalid_client":
                    response.Error = AccessTokenError.InvalidClient;
                    break;
                case "invalid_grant":
                    response.Error = AccessTokenError.InvalidGrant;
                    break;
            }

            // Detail strings tied to Google or Twitter logins map to their own values, which the
            // provider reports as authentication failures.
            switch (response.ErrorDetailRaw)
            {
                case "invalid_scope":
                    response.ErrorDetail = AccessTokenErrorDetail.InvalidScope;
                    break;
                case "invalid_user_credentials":
                    response.ErrorDetail = AccessTokenErrorDetail.InvalidCredentials;
                    break;
                case "google_api_failure":
                    response.ErrorDetail = AccessTokenErrorDetail.GoogleApiFailure;
                    break;
                case "user_already_exists":
                    response.ErrorDetail = AccessTokenErrorDetail.UserAlreadyExists;
                    break;
                case "internal_error":
                    response.ErrorDetail = AccessTokenErrorDetail.InternalError;
                    break;
                case "username_tied_to_google_login":
                    response.ErrorDetail = AccessTokenErrorDetail.UserUsesGoogleCredentials;
                    break;
                case "username_tied_to_twitter_login":
                    response.ErrorDetail = AccessTokenErrorDetail.UserUsesTwitterCredentials;
                    break;
                default:
                    break;
            }

            return response;
        }
    }
}
