/*
 * Holds the version path that SignInTokenApi appends to its STS base URL.
 */
namespace ObsaDex.CloudServices.Api.OAuth
{
    internal static class OAuthConstants
    {
        public static readonly string OAuthVersionPath = "/OAuth/2/31-V2/";
    }
}
