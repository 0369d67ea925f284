using System;

namespace ObsaDex.MobileConnect.HttpServer
{
    public class ServerErrorEventArgs : EventArgs
    {
        public ServerErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }
}
