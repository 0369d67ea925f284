using System;

namespace ObsaDex.MobileConnect.HttpServer
{
    public class TransferProgressEventArgs : EventArgs
    {
        public TransferProgressEventArgs(string outputPath, float progress, string transferId)
        {
            OutputPath = outputPath;
            Progress = progress;
            TransferId = transferId;
        }

        public string OutputPath { get; }
        public float Progress { get; }
        public string TransferId { get; }
    }
}
