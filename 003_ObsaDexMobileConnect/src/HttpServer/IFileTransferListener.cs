/*
 * Callbacks FileTransferController makes during an upload: start, then progress, then written or
 * faulted plus canceled, each keyed by transferId.
 */
namespace ObsaDex.MobileConnect.HttpServer
{
    public interface IFileTransferListener
    {
        void SetProgress(string outputPath, float progress, string transferId);
        void FileWrittenTo(string path, string transferId);
        void Canceled(string path, string transferId);
        void TransferHasStarted(TransferStartedEventArgs eventArgs);
        void TransferWasFaulted(TransferFaultedEventArgs eventArgs);
    }
}
