using System;
using System.Net;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.SelfHost;

using ObsaDex.DependencyInjection;
using ObsaDex.MobileConnect.HttpServer.Controllers;

namespace ObsaDex.MobileConnect.HttpServer
{
    public class HttpConnectServer : IConnectServer, IFileTransferListener, IServerEventListener
    {
        private bool _disposed;
        private HttpSelfHostServer _selfHostServer;
        private HttpSelfHostConfiguration _selfHostConfiguration;
        private readonly ILoggingAgent _requestLoggingAgent;
        private int _port;
        private readonly IServerInfoProvider _provider;
        private EventHandler<UnobservedTaskExceptionEventArgs> _unobservedTaskExceptionHandler;

        public event EventHandler<FileCompleteEventArgs> FileComplete;
        public event EventHandler<TransferProgressEventArgs> Progress;
        public event EventHandler<FileCanceledEventArgs> FileCanceled;
        public event EventHandler CodeScanned;
        public event EventHandler<ServerErrorEventArgs> ServerError;
        public event EventHandler<TransferStartedEventArgs> TransferStarted;
        public event EventHandler<TransferFaultedEventArgs> TransferFaulted;

        /// <summary>
        /// The address the server binds to; runs on this machine set it to the loopback address.
        /// </summary>
        public IPAddress ListenAddress { get; set; } = IPAddress.Any;

        public HttpConnectServer(string appId, string friendlyName, int maxImageDimension)
        {
            // Usually, a composition root would do this - but this is the library entry point, so... 
            if (Dependency.DependencyContainer == null)
            {
                Dependency.DependencyContainer = new UnityContainerAdapter();
            }

            Dependency.DependencyContainer.RegisterType<IFileSystem, FileSystem>();
            Dependency.DependencyContainer.RegisterType<ITaskFactory, TaskFactory>();

            _requestLoggingAgent = new LoggingAgent();
            _requestLoggingAgent.Start();

            Dependency.DependencyContainer.RegisterInstance(_requestLoggingAgent);
            Dependency.DependencyContainer.RegisterInstance<IFileTransferListener>(this);
            Dependency.DependencyContainer.RegisterInstance<IServerEventListener>(this);

            Dependency.DependencyContainer.RegisterType<ICallSignature, CallSignature>();
            Dependency.DependencyContainer.RegisterType<IIdentifierRepository, IdentifierRepository>();
            Dependency.DependencyContainer.RegisterType<IRequestLogWriter, RequestLogWriter>();
            Dependency.DependencyContainer.RegisterType<IFileWhitelist, FileWhitelist>();
            Dependency.DependencyContainer.RegisterType<IVersionProvider, VersionProvider>();

            _provider = new ServerInfoProvider(appId, friendlyName, maxImageDimension);
            Dependency.DependencyContainer.RegisterInstance(_provider);
        }

        public string GetConnectionData()
        {
            var ip = NetworkAdapter.GetInterNetworkAddress();
            return $"{ip}:{_port}";
        }

        public void SetFriendlyName(string friendlyName)
        {
            _provider.FriendlyName = friendlyName;
        }

        public void SetMaxImageDimension(int maxDimension)
        {
            _provider.MaxImageDimension = maxDimension;
        }

        public void Listen(int port)
        {
            _port = port;
            string address = string.Format("http://{0}:{1}/solvofen", ListenAddress, _port);
            _selfHostConfiguration = new HttpSelfHostConfiguration(address);
            if (!IPAddress.Any.Equals(ListenAddress))
                _selfHostConfiguration.HostNameComparisonMode = HostNameComparisonMode.Exact;

            RegisterRouteForController<FileTransferController>("File Transfer API", "v1/files");
            RegisterRouteForController<InfoController>("Information API", "v1/info");
            RegisterRouteForController<HandshakeController>("Handshake API", "v1/handshake");
            RegisterRouteForController<VersionController>("Version API", "version");

            _selfHostConfiguration.MaxConcurrentRequests = 5;
            _selfHostConfiguration.MaxReceivedMessageSize = long.MaxValue; // Unlimited upload.
            _selfHostConfiguration.TransferMode = TransferMode.Streamed; // Needed for file upload.

            _selfHostServer = new HttpSelfHostServer(_selfHostConfiguration);

            // This all seems unexpected (that we would need to use ClientDisconnected over an Async/await).
            // When clients disconnect, which is very likely to happen in our usage, it will cause the unobserved exception
            // which looks like this:
            // System::Net::_ConnectStream.WriteHeadersCallback ---> System::Net::HttpListenerException (0x80004005): The I/O operation has been aborted because of either a thread exit or an application request 127.0.0.1:8080
            // This happens due to the stream wanting to write to a client that has disconnected, so the Http stream gets interrupted.
            // To handle it - we are making sure the unobserved exception doesn't cause the debugger to stop here, which, in a release build, causes crashes.   
            //https://blogs.msdn.microsoft.com/pfxteam/2011/09/28/task-exception-handling-in-net-4-5/
            TaskScheduler.UnobservedTaskException -= _unobservedTaskExceptionHandler;
            _unobservedTaskExceptionHandler = (sender, args) =>
            {
                args.SetObserved();
                // Annoying - all the exception throwing - it seems that the Unobserved exception always has an InnerException with at least 
                // one more inner exception. The one we want is deep in the stack (for ClientDisconnect events)
                if (!(args.Exception.InnerException.InnerException is HttpListenerException))
                {
                    LogException(args.Exception);
                }
            };
            TaskScheduler.UnobservedTaskException += _unobservedTaskExceptionHandler;
            try
            {
                // This thing needs to not throw an exception when the server stops (even when it does - an unobserved task
                // exception gets thrown into the UnobservedTaskException event )
                _selfHostServer.OpenAsync().Wait();
            }
            catch (AggregateException ex)
            {
                if (ex.InnerException is AddressAccessDeniedException ||
                    ex.InnerException is AddressAlreadyInUseException ||
                    ex.InnerException is InvalidOperationException)
                {
                    ServerException(ex.InnerException); 
                }
                else
                    throw;
            }
        }

        private static void LogException(Exception ex)
        {
            var logAgent = Dependency.DependencyContainer.Resolve<ILoggingAgent>();
            logAgent.Log(ex.ToString());
        }

        private void RegisterRouteForController<T>(string routeName, string route) where T : ApiController
        {
            _selfHostConfiguration
                .Routes
                .MapHttpRoute(routeName, route, new { controller = typeof(T).Name.Replace("Controller", string.Empty) });
        }

        public void Close()
        {
            _selfHostServer.CloseAsync().Wait();
            _requestLoggingAgent.Stop();
        }

        public void SetProgress(string outputPath, float progress, string transferId)
        {
            var progressHandler = Progress;
            progressHandler?.Invoke(this, new TransferProgressEventArgs(outputPath, progress, transferId));
        }

        public void FileWrittenTo(string path, string transferId)
        {
            var fileCompleteHandler = FileComplete;
            fileCompleteHandler?.Invoke(this, new FileCompleteEventArgs(path, transferId));
        }

        public void Canceled(string path, string transferId)
        {
            var fileCanceledHandler = FileCanceled;
            fileCanceledHandler?.Invoke(this, new FileCanceledEventArgs(path, transferId));
        }

        public void UserScannedCode()
        {
            var handler = CodeScanned;
            handler?.Invoke(this, EventArgs.Empty);
        }

        public void ServerException(Exception exception)
        {
            var handler = ServerError;
            handler?.Invoke(this, new ServerErrorEventArgs(exception));
        }

        public void TransferHasStarted(TransferStartedEventArgs eventArgs)
        {
            var handler = TransferStarted;
            handler?.Invoke(this, eventArgs);
        }

        public void TransferWasFaulted(TransferFaultedEventArgs eventArgs)
        {
            var handler = TransferFaulted;
            handler?.Invoke(this, eventArgs);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    TaskScheduler.UnobservedTaskException -= _unobservedTaskExceptionHandler;
                    _unobservedTaskExceptionHandler = null;
                    if (_selfHostServer != null)
                    {
                        Close();
                        _selfHostServer.Dispose();
                        _selfHostServer = null;
                    }
                    if (_selfHostConfiguration != null)
                    {
                        _selfHostConfiguration.Dispose();
                        _selfHostConfiguration = null;
                    }
                    if (_requestLoggingAgent != null)
                    {
                        _requestLoggingAgent.Stop();
                        _requestLoggingAgent.Dispose();
                    }
                }

                _disposed = true;
            }
        }
    }
}
