// Stand-in for the user's web browser: opens a link by requesting it and following its redirects
// (to the sign-in page's redirect and on to the product's local listener), as a browser would
// once the user has signed in. The user's sign-in itself is the cloud stand-in's.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Identity.Product.Services.Interfaces;

namespace StandInBrowser
{
    public sealed class FollowingBrowser : IBrowser
    {
        private static readonly HttpClient Client = new HttpClient();

        public Task LastPage { get; private set; } = Task.FromResult(0);

        public void OpenNewWindow(Uri requestUrl)
        {
            Console.WriteLine("browser: " + requestUrl.AbsoluteUri);
            LastPage = Task.Run(async () =>
            {
                using (var response = await Client.GetAsync(requestUrl).ConfigureAwait(false))
                {
                    Console.WriteLine("browser: " + (int)response.StatusCode + " " + response.RequestMessage.RequestUri);
                }
            });
        }
    }
}
