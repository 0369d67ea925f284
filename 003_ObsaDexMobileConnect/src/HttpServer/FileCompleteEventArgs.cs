using System;

namespace ObsaDex.MobileConnect.HttpServer
{
    public class FileCompleteEventArgs : EventArgs
    {
        public FileCompleteEventArgs(string path, string transferId)
        {
            Path = path;
            TransferId = transferId;
        }

        public string Path { get; }
        public string TransferId { get; }
    }
}
