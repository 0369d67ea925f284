// Stand-in for the user's web browser: opens a link by requesting it and following its redirects
// (from the sign-in page on to the product's local listener and its closing page). When given an
// account, it signs in with it on the sign-in page, as the person at the browser would.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Identity.Product.Services.Interfaces;

namespace StandInBrowser
{
    public sealed class FollowingBrowser : IBrowser
    {
        private static readonly HttpClient Client = new HttpClient();

        public string Email { get; set; }

        public string Password { get; set; }

        public void OpenNewWindow(Uri requestUrl)
        {
            var page = requestUrl;
            if (Email != null)
            {
                page = new UriBuilder(requestUrl) { Query = requestUrl.Query.TrimStart('?') + "&username=" + Uri.EscapeDataString(Email) + "&password=" + Uri.EscapeDataString(Password ?? string.Empty) }.Uri;
            }

            Console.WriteLine("browser: " + requestUrl.AbsoluteUri);
            Task.Run(async () =>
            {
                using (var response = await Client.GetAsync(page).ConfigureAwait(false))
                {
                    Console.WriteLine("browser: " + (int)response.StatusCode + " " + response.RequestMessage.RequestUri.GetLeftPart(UriPartial.Path));
                }
            });
        }
    }
}
