using System;

namespace ObsaDex.MobileConnect.HttpServer
{
    public class TransferStartedEventArgs : EventArgs
    {
        public TransferStartedEventArgs(string transferId, string fileDirectoryPath, string fileName, string fileExtension)
        {
            TransferId = transferId;
            FileDirectoryPath = fileDirectoryPath;
            FileName = fileName;
            FileExtension = fileExtension;
        }

        public string TransferId { get; }
        public string FileDirectoryPath { get; set; }
        public string FileName { get; }
        public string FileExtension { get; }
    }
}
