using System;
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.OAuth
{
    public interface IOauth2AccessTokenProvider
    {
        string ClientId { get; }

        TimeSpan Timeout { get; set; }

        Task<AuthorizationHeaders> GetAuthorizationHeadersAsync();
    }

    public interface ISignInTokenApi
    {
    }

    public enum AccessTokenError
    {
        NoError = 0,
        InvalidRequest,
        InvalidClient,
        InvalidGrant
    }

    public enum AccessTokenErrorDetail
    {
        None = 0,
        InvalidScope,
        InvalidCredentials,
        GoogleApiFailure,
        UserAlreadyExists,
        InternalError,
        UserUsesGoogleCredentials,
        UserUsesTwitterCredentials
    }

    public class InvalidClientException : AccessTokenRequestFailedException
    {
        public InvalidClientException(string message)
            : base(message)
        {
        }
    }
}
