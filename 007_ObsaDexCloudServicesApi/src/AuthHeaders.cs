/*
 * Header names On-Behalf-Of and Authorization, plus the Bearer scheme word, as fixed strings.
 */
namespace ObsaDex.CloudServices.Api
{
    public static class AuthHeaders
    {
        public static string OnBehalfOf => "On-Behalf-Of";

        public static string Authorization => "Authorization";

        public static string Bearer => "Bearer";
    }
}
