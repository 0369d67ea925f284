/*
 * URI helpers: one builds a scheme-host-port origin string, and one appends a URL-encoded query
 * parameter.
 */
using System;
using System.Net;

namespace ObsaDex.CloudServices.Api.SystemExtensions
{
    public static class UriExtensions
    {
        public static string GetBaseUri(this Uri uri)
        {
            // Always includes the port, even the scheme default, so an https URI ends in ":443".
            return $"{uri.Scheme}://{uri.Host}:{uri.Port}";
        }

        public static Uri AddQueryString(this Uri url, string paramName, string paramValue)
        {
            var uriBuilder = new UriBuilder(url);
            string encodedQueryString = $"{WebUtility.UrlEncode(paramName)}={WebUtility.UrlEncode(paramValue)}";
            if (string.IsNullOrWhiteSpace(uriBuilder.Query))
            {
                uriBuilder.Query = encodedQueryString;
            }
            else
            {
                // UriBuilder.Query may start with "?", which is trimmed before joining; adding b=2
                // to "?a=1" gives "a=1&b=2".
                uriBuilder.Query = uriBuilder.Query.TrimStart('?') + "&" + encodedQueryString;
            }
            return uriBuilder.Uri;
        }
    }
}
