using System;

namespace ObsaDex.MobileConnect.HttpServer
{
    public class TransferProgressEventArgs : EventArgs
    {
        public TransferProgressEventArgs(string outputPath, float progress, string transferId)
        {
            Progress = progress;
            TransferId = transferId;
        }

        public float Progress { get; }
        public string TransferId { get; }
    }
}
