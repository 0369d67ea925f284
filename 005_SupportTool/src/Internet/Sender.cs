/*
 * Uploads files to a file-transfer service and asks it to notify a support agent about a ticket.
 * SendFiles runs fixed steps in order: fetch an auth token from the configured proxy, open a file
 * set, post metadata, upload each file to the server the service named, close the set, then send
 * the notification. Each step leaves its output in private fields that later steps read, so the
 * order must hold. A cancellation token is checked between steps, and StatusHeader and
 * StatusMessage expose progress text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using RestSharp;
using SupportTool.Main;
using SupportTool.Properties;

namespace SupportTool.Internet
{
    class Sender : ISender
    {
        /// <summary>
        /// These start as the sending texts and switch to the sent texts only once SendFiles has run
        /// every step, none failed and none cancelled.
        /// </summary>
        public string StatusHeader { get; private set; }
        public string StatusMessage { get; private set; }
        /// <summary>
        /// Checked only between steps in SendFiles, so a step already running, such as a long
        /// upload, is not interrupted.
        /// </summary>
        private readonly CancellationToken _cancellationToken;

        private readonly string _ticket;
        private readonly string _agentEmail;

        /// <summary>
        /// Setup fills _authToken, and Start fills _fileSetId, _uploadServer and _apiKey. Each
        /// stays null until its step succeeds, and later requests embed whatever it holds.
        /// </summary>
        private string _apiKey;
        private string _authToken;
        private string _fileSetId;
        private string _uploadServer;

        /// <summary>
        /// Host for the control calls (start, end and notification). File metadata and uploads go
        /// instead to the server that Start returns.
        /// </summary>
        private static string ApiEndpoint => Product.Default?.SendApiHost;

        public Sender(string ticket, string email, CancellationToken cancellationToken)
        {
            _ticket = ticket;
            _agentEmail = email;
            _cancellationToken = cancellationToken;
            StatusHeader = Resources.SendingHeader;
            StatusMessage = Resources.SendingMessage;
        }

        private static string ServiceUrl(string server)
        {
            return $"{Product.Default?.SendApiScheme}://{server}";
        }

        public SendResult SendFiles(params string[] files)
        {
            // Each step is wrapped as a delegate so the loop can check cancellation before it runs
            // and stop at the first failure. Upload captures the files argument.
            var steps = new List<Func<SendResult>>
            {
                //Send has the following steps
                () => Setup(),
                () => Start(),
                () => SetFilesMetadata(),
                () => Upload(files),
                () => Stop(),
                () => SendNotification()
            };

            foreach (var s in steps)
            {
                // On cancellation, the open file set is closed with Stop and the send fails, so the
                // sending texts stay. Stop's own result is not checked.
                if (_cancellationToken.IsCancellationRequested)
                {
                    Stop();
                    return SendResult.Fail;
                }

                // The first failing step ends the send at once, and every later step, including
                // Stop, is skipped.
                if (s.Invoke() == SendResult.Fail)
                {
                    return SendResult.Fail;
                }
            }
            StatusHeader = Resources.SentHeader;
            StatusMessage = Resources.SentMessage;
            return SendResult.Success;
        }

        public SendResult Setup()
        {
            // The token request is a plain GET to the base URI setting joined directly to the
            // proxy path setting, with no separator added between them.
            var webrequest = WebRequest.Create(Product.Default?.AzureFuncUri + Product.Default?.AzureSupportProxyPath);

            try
            {
                using (var response = webrequest.GetResponse())
                {
                    using (var reader = new StreamReader(response.GetResponseStream() ?? throw new InvalidOperationException()))
                    {
                        // The whole body becomes the token after every double quote is removed, so
                        // a JSON string reply "abc" yields abc.
                        _authToken = reader.ReadToEnd().Replace("\"", string.Empty);
                    }
                }
                return SendResult.Success;
            }
            catch (WebException)
            {
                return SendResult.Fail;
            }
        }

        public SendResult Start()
        {
            var subject = $"SendThisFile upload ready for ticket #{_ticket}";
            // The interpolation holes hold literals, so the body reads
            // type=0&authToken=...&emailTo=...&subject=...&encrypted=6&uploadNotification=0&daysUntilExpiration=7.
            var postData = $"type={0}" +
                $"&authToken={Uri.EscapeDataString(_authToken ?? string.Empty)}" +
                $"&emailTo={Uri.EscapeDataString(_agentEmail ?? string.Empty)}" +
                $"&subject={Uri.EscapeDataString(subject)}" +
                $"&encrypted={6}" +
                $"&uploadNotification={0}" +
                $"&daysUntilExpiration={7}";
            var restClient = new RestClient(new Uri(ServiceUrl(ApiEndpoint)));
            var restRequest =
                new RestRequest("service.jsp", Method.POST);

            restRequest.AddQueryParameter("method", "start-request");
            restRequest.AddParameter("application/x-www-form-urlencoded", postData,
                ParameterType.RequestBody);

            // The reply is deserialized into Call. A missing response, missing Data or an empty
            // Params list are all treated as failure.
            var @params = restClient.Execute<Call>(restRequest)?.Data?.Params;

            if (@params == null || @params.Count == 0)
            {
                return SendResult.Fail;
            }

            // Each value is found by exact, case-sensitive parameter name. These three values feed
            // every later step.
            _fileSetId = @params.FirstOrDefault(r => r.Name == "fileSetId")?.Value;
            _uploadServer = @params.FirstOrDefault(r => r.Name == "server")?.Value;
            _apiKey = @params.FirstOrDefault(r => r.Name == "apiKey")?.Value;
            if (_fileSetId == null || _uploadServer == null || _apiKey == null)
            {
                return SendResult.Fail;
            }
            return SendResult.Success;
        }

        private SendResult SetFilesMetadata()
        {
            // The metadata call names only the file set, and it goes to the upload server from
            // Start rather than to ApiEndpoint.
            var postData = $"fileSetId={_fileSetId}";
            var metadataClient = new RestClient(new Uri(ServiceUrl(_uploadServer)));
            var metadataRequest = new RestRequest("service.jsp", Method.POST);

            metadataRequest.AddQueryParameter("method", "set-files-meta-data");
            metadataRequest.AddParameter("application/x-www-form-urlencoded", postData,
                ParameterType.RequestBody);

            return InterpretRestResponse(metadataClient.Execute(metadataRequest));
        }

        private SendResult Upload(params string[] files)
        {
            // Starting as Fail means a null array, an empty array, or a list where no file exists
            // all yield Fail. Otherwise any failed upload gives Fail at once, and
            // a good upload followed by a missing path still gives Success.
            SendResult result = SendResult.Fail;
            if (files == null)
            {
                return result;
            }

            foreach (var file in files)
            {
                // Blank paths and paths with no file on disk are skipped without any request.
                if (string.IsNullOrWhiteSpace(file) || !System.IO.File.Exists(file))
                {
                    continue;
                }
                var fileInfo = new FileInfo(file);
                var client = new RestClient(new Uri(ServiceUrl(_uploadServer)));
                // Timeout is in milliseconds, so 1000000 allows about 16.7 minutes per file.
                // Multipart form data is forced so the file and its fields travel in one body.
                var request = new RestRequest("service.jsp", Method.POST)
                {
                    AlwaysMultipartFormData = true,
                    Timeout = 1000000
                };

                request.AddQueryParameter("method", "upload-file");
                request.AddHeader("Content-Type", "multipart/form-data");
                request.AddParameter("fileSetId", _fileSetId);
                request.AddParameter("fileName", fileInfo.Name);
                request.AddParameter("fileLength", fileInfo.Length);
                // Each file is sent whole in one request, declared as partition 0 of 1, with its
                // byte length taken from FileInfo.
                request.AddParameter("partitionCount", 1);
                request.AddParameter("partitionIndex", 0);
                request.AddFile("file1", fileInfo.FullName);
                result = InterpretRestResponse(client.Execute(request));
                if (result == SendResult.Fail)
                {
                    return result;
                }
            }
            return result;
        }

        public SendResult Stop()
        {
            // Closes the file set opened by Start. When Stop runs on cancellation before Start has
            // run, _fileSetId is still null here.
            var postData = $"fileSetId={_fileSetId}";
            var restClient = new RestClient(new Uri(ServiceUrl(ApiEndpoint)));
            var restRequest =
                new RestRequest("service.jsp", Method.POST);

            restRequest.AddQueryParameter("method", "end-request");
            restRequest.AddParameter("application/x-www-form-urlencoded", postData,
                ParameterType.RequestBody);

            return InterpretRestResponse(restClient.Execute(restRequest));
        }

        public SendResult SendNotification()
        {
            // With no agent address there is nobody to notify, so this step fails without making a
            // request.
            if (string.IsNullOrWhiteSpace(_agentEmail))
            {
                return SendResult.Fail;
            }

            var restClient = new RestClient(new Uri(ServiceUrl(ApiEndpoint)));
            var restRequest = new RestRequest("service.jsp", Method.POST);

            // Here the values go as separate form parameters rather than a hand-built body. They
            // reuse the token from Setup and the key and file set from Start.
            restRequest.AddQueryParameter("method", "send-file-notifications");
            restRequest.AddParameter("apiKey", _apiKey);
            restRequest.AddParameter("authToken", _authToken);
            restRequest.AddParameter("fileSetId", _fileSetId);
            restRequest.AddParameter("staticServer", "www.sendthisfile.com");

            return InterpretRestResponse(restClient.Execute<Call>(restRequest));
        }
        private SendResult InterpretRestResponse(IRestResponse restResponse)
        {
            // Any status from 200 through 399 counts as success, so 204 or 302 pass while 404 or
            // 500 fail, as does any code below 200.
            int responseCode = (int)restResponse.StatusCode;
            return responseCode < 200 || responseCode > 399 ? SendResult.Fail : SendResult.Success;
        }

    }
    /// <summary>
    /// Shape of the service's JSON reply; Start reads its Params list by Name.
    /// </summary>
    public class Call
    {
        public int Code { get; set; }
        public string Description { get; set; }
        public List<Param> Params { get; set; }
    }

    /// <summary>
    /// One named value in Call.Params, such as fileSetId, server or apiKey.
    /// </summary>
    public class Param
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
