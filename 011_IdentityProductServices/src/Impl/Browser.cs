/*
 * Opens a URL in whatever program the Windows shell associates with it, usually the default
 * browser.
 */
namespace Identity.Product.Services.Impl
{
    using System;
    using System.Diagnostics;
    using Interfaces;

    public class Browser : IBrowser
    {
        public void OpenNewWindow(Uri requestUrl)
        {
            // With UseShellExecute true, the URI passed as FileName is resolved by the shell
            // rather than run as an executable.
            var processParameters = new ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = requestUrl.AbsoluteUri
            };

            Process.Start(processParameters);
        }
    }
}
