/*
 * Public surface of the connect server: configuration setters, Listen and Close, and the events
 * raised for uploads, code scans and server errors.
 */
using System;

namespace ObsaDex.MobileConnect.HttpServer
{
    public interface IConnectServer : IDisposable
    {
        /// <summary>
        /// In HttpConnectServer, Close and GetConnectionData rely on state that Listen sets, so
        /// Listen comes first.
        /// </summary>
        void Listen(int port);
        void Close();
        string GetConnectionData();
        void SetFriendlyName(string friendlyName);
        void SetMaxImageDimension(int maxDimension);
        event EventHandler<FileCompleteEventArgs> FileComplete;
        event EventHandler<TransferProgressEventArgs> Progress;
        event EventHandler<FileCanceledEventArgs> FileCanceled;
        event EventHandler CodeScanned;
        event EventHandler<ServerErrorEventArgs> ServerError;
        event EventHandler<TransferStartedEventArgs> TransferStarted;
        event EventHandler<TransferFaultedEventArgs> TransferFaulted;
    }
}
