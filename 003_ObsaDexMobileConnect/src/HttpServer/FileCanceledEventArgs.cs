using System;

namespace ObsaDex.MobileConnect.HttpServer
{
    public class FileCanceledEventArgs : EventArgs
    {
        public FileCanceledEventArgs(string path, string transferId)
        {
            Path = path;
            TransferId = transferId;
        }

        public string Path { get; }
        public string TransferId { get; }
    }
}
