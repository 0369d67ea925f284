/*
 * Accepts one uploaded file per POST and streams the request body into a uniquely named file under
 * the temp directory. A request without a Content-Length gets 411, and one without a whitelisted
 * content-disposition file name gets 415. The listener comes from the dependency container, and
 * HttpConnectServer registers itself for that role. It is told when the transfer starts, on each
 * progress report, and on fault plus cancel or on completion, with every call carrying one
 * transferId. The target path is read back from the start event args after the listener has seen
 * them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using ObsaDex.DependencyInjection;

namespace ObsaDex.MobileConnect.HttpServer.Controllers
{
    [RequestLogFilter]
    [HttpAuthFilter]
    public class FileTransferController : ApiController
    {
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We want to log any unhandled exception, so we are catching all.")]
        public async Task<HttpResponseMessage> Post()
        {
            // May be null; that case is caught by IsValidDisposition, which runs after the length
            // check, so a request missing both headers gets 411.
            var contentDisposition = Request.Content.Headers.ContentDisposition;
            if (!Request.Content.Headers.ContentLength.HasValue)
            {
                return Request.CreateResponse(HttpStatusCode.LengthRequired);
            }
            // The cast cannot fail because HasValue was checked just above.
            long contentLength = (long)Request.Content.Headers.ContentLength;

            if (!IsValidDisposition(contentDisposition))
            {
                return Request.CreateResponse(HttpStatusCode.UnsupportedMediaType);
            }

            // Decoding happens only after IsValidDisposition has checked the raw header value.
            string fileName = HttpUtility.UrlDecode(contentDisposition.FileName);
            // A fresh GUID per request; every listener callback for this upload receives it so
            // events can be matched up.
            string transferId = Guid.NewGuid().ToString();

            var uploadDirectory = Path.GetTempPath();
            // For "photo.jpg" these give "photo" and ".jpg"; CreateUniqueFileStream appends its
            // numeric suffix between the two.
            string fileNameNoExtension = Path.GetFileNameWithoutExtension(fileName);
            string fileExtension = Path.GetExtension(fileName);

            var transferStartedEventArgs = new TransferStartedEventArgs(transferId, uploadDirectory, fileNameNoExtension, fileExtension);
            var fileTransferListener = Dependency.DependencyContainer.Resolve<IFileTransferListener>();
            fileTransferListener.TransferHasStarted(transferStartedEventArgs);

            FileStream fileStream = null;
            // First candidate path; CreateUniqueFileStream rewrites it through ref when that name
            // is taken, so later fault, cancel and completion calls report the final name.
            string fullFilePath = Path.Combine(transferStartedEventArgs.FileDirectoryPath, transferStartedEventArgs.FileName) +
                                  transferStartedEventArgs.FileExtension;
            try
            {
                // Does nothing if the directory already exists.
                Directory.CreateDirectory(transferStartedEventArgs.FileDirectoryPath);
                fileStream = CreateUniqueFileStream(transferStartedEventArgs, ref fullFilePath);
            }
            catch (Exception exception)
            {
                // Only these three types are turned into a 500 with fault and cancel
                // notifications; any other exception is rethrown out of the request.
                if (exception is ArgumentException || exception is DirectoryNotFoundException || exception is PathTooLongException)
                {
                    var transferFaultedEventArgs = new TransferFaultedEventArgs(exception, transferId, fullFilePath);
                    fileTransferListener.TransferWasFaulted(transferFaultedEventArgs);
                    Cancel(fullFilePath, transferId);
                    return Request.CreateResponse(HttpStatusCode.InternalServerError);
                }
                throw;
            }

            // The file stream is owned by progressStream from here on, and closing progressStream
            // in the continuation ends the write.
            var progressStream = new ProgressStream(fileStream, fullFilePath, transferId);
            progressStream.TotalSize = contentLength;
            progressStream.Progress += Progress;

            using (Stream stream = await Request.Content.ReadAsStreamAsync())
            {
                // The copy is awaited inside the using, so the request stream stays open until the
                // continuation has built the response.
                return await StreamCopyExtensions.CopyStreamAsync(stream, progressStream, contentLength, 1000000)
                    .ContinueWith(copyTask =>
                    {
                        // Closing first releases the file, which was opened with FileShare.None,
                        // before Cancel tries to delete it or the listener is told it was written.
                        progressStream.Close();
                        //stop listening to the progress handler, so that we dont call it by accident on a now closed stream
                        progressStream.Progress = null;

                        // Checked before IsCompleted because a faulted task also reports
                        // IsCompleted as true.
                        if (copyTask.IsFaulted)
                        {
                            fileTransferListener.TransferWasFaulted(new TransferFaultedEventArgs(copyTask.Exception, transferId, fullFilePath));
                            Cancel(fullFilePath, transferId);
                            return new HttpResponseMessage(HttpStatusCode.InternalServerError);
                        }
                        if (copyTask.IsCompleted)
                        {
                            fileTransferListener.FileWrittenTo(fullFilePath, transferId);
                            return new HttpResponseMessage(HttpStatusCode.OK);
                        }

                        return new HttpResponseMessage(HttpStatusCode.BadRequest);
                    });
            }
        }

        /// <summary>
        /// The &amp;&amp; chain returns false for a missing header or file name without resolving
        /// the whitelist.
        /// </summary>
        private static bool IsValidDisposition(ContentDispositionHeaderValue disposition)
        {
            return disposition != null &&
                   disposition.FileName != null &&
                   Dependency.DependencyContainer.Resolve<IFileWhitelist>().IsValid(disposition.FileName);
        }

        /// <summary>
        /// The listener is told first; the file may not exist when creation itself failed, hence
        /// the existence check.
        /// </summary>
        private static void Cancel(string filePath, string transferId)
        {
            var listener = Dependency.DependencyContainer.Resolve<IFileTransferListener>();
            listener.Canceled(filePath, transferId);

            if (File.Exists(filePath))
                File.Delete(filePath);
        }

        /// <summary>
        /// This method will always create a unique file stream
        /// </summary>
        /// <param name="transferStartedEventArgs">event arguments</param>
        /// <param name="fullFilePath">will be modified if the file path is not valid or already exists to be a new location</param>
        private static FileStream CreateUniqueFileStream(TransferStartedEventArgs transferStartedEventArgs, ref string fullFilePath)
        {
            // Starts at 1 so the first retry is "(2)": C:\Temp\photo.jpg taken gives
            // "C:\Temp\photo (2).jpg", then "(3)", and so on.
            var suffix = 1;
            var extension = transferStartedEventArgs.FileExtension;
            var originalPath = Path.Combine(transferStartedEventArgs.FileDirectoryPath, transferStartedEventArgs.FileName);
            FileStream fileStream = null;
            do
            {
                try
                {
                    if (File.Exists(fullFilePath))
                    {
                        suffix++;
                        fileStream = null;
                        fullFilePath = string.Format("{0} ({1}){2}", originalPath, suffix, extension);
                    }
                    else
                    {
                        // CreateNew throws an IOException if the file appears between the Exists
                        // check and this call; the catch below then moves on to the next suffix.
                        fileStream = new FileStream(fullFilePath, FileMode.CreateNew, FileAccess.Write, FileShare.None);
                    }
                }
                catch (IOException exception)
                {
                    // These errors concern the path itself and would repeat for every suffix, so
                    // they are passed up. Post handles the directory and length cases but not
                    // DriveNotFoundException.
                    if (exception is DirectoryNotFoundException || exception is DriveNotFoundException || exception is PathTooLongException)
                        throw;

                    suffix++;
                    fileStream = null;
                    fullFilePath = string.Format("{0} ({1}){2}", originalPath, suffix, extension);
                }
            } while (fileStream == null);
            return fileStream;
        }

        /// <summary>
        /// Subscribed to each transfer's ProgressStream, and forwards to the listener, which is
        /// resolved again on every report.
        /// </summary>
        private void Progress(string outputPath, float progress, string transferId)
        {
            var listener = Dependency.DependencyContainer.Resolve<IFileTransferListener>();
            listener.SetProgress(outputPath, progress, transferId);
        }
    }
}
