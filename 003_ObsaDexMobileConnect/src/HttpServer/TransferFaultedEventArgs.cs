using System;

namespace ObsaDex.MobileConnect.HttpServer
{
    public class TransferFaultedEventArgs : EventArgs
    {
        public TransferFaultedEventArgs(Exception exception, string transferId, string path)
        {
            Exception = exception;
            TransferId = transferId;
            Path = path;
        }

        public Exception Exception { get; }
        public string TransferId { get; }
        public string Path { get; }
    }
}
