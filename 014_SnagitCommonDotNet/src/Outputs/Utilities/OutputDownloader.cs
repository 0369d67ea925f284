/*
 * Downloads the output manifest text and output package files over HTTP, taking the manifest
 * address from the output controller. Both methods return an empty string when the request fails
 * with HttpRequestException; other exceptions reach the caller.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace SnagitCommonDotNet.Outputs.Utilities
{
    internal class OutputDownloader : IOutputDownloader
    {
        #region Private Fields
        private readonly IOutputController _outputController;
        #endregion Private Fields

        #region Public Constructors
        public OutputDownloader(IOutputController outputController)
        {
            _outputController = outputController;
        }

        #endregion Public Constructors

        #region Public Methods
        public async Task<string> DownloadOutputManifestXmlAsync()
        {
            var manifestXmlUrl = _outputController.GetOutputManifestUrl();
            using (var httpClient = new HttpClient())
            {
                try
                {
                    return await httpClient.GetStringAsync(manifestXmlUrl);
                }
                catch (HttpRequestException)
                {
                    return string.Empty;
                }
            }
        }

        public async Task<string> DownloadOutputPackageAsync(string url)
        {
            try
            {
                using (var httpClient = new HttpClient())
                {
                    // The whole package is held in memory before anything is written to disk.
                    var outputPackageFileAsByteArray = await httpClient.GetByteArrayAsync(url);

                    // GetTempFileName creates an empty file; the bytes are written into it, then
                    // it is renamed to the package extension, and that path is returned for the
                    // caller to use.
                    var tempFilePath = System.IO.Path.GetTempFileName();
                    System.IO.File.WriteAllBytes(tempFilePath, outputPackageFileAsByteArray);
                    var properExtensionFilePath = System.IO.Path.ChangeExtension(tempFilePath, OutputInstaller.PackageExtension);
                    System.IO.File.Move(tempFilePath, properExtensionFilePath);
                    return properExtensionFilePath;
                }
            }
            catch (HttpRequestException)
            {
                return string.Empty;
            }
        }
        #endregion Public Methods
    }
}
