/*
 * Takes one support package through its steps. It creates a uniquely named temp workspace, gathers
 * diagnostic files into it, zips it as "<ticket>-ObsaDexSupport.zip" in the temp folder, hands the
 * zip to a sender, and finally deletes both. The steps share the _workspace and _zipFile fields,
 * so they must be called in that order. Each later step checks that the earlier result exists and
 * otherwise does nothing or returns Fail.
 */
using System;
using System.IO;
using SupportTool.Collection;
using SupportTool.Internet;
using SupportTool.Properties;

namespace SupportTool.Main
{
    internal interface IManager
    {
        string Email { get; }
        string TicketId { get; }
        void CreateTempWorkspace();
        void CollectFiles();
        void ZipWorkspace();
        SendResult SendFiles(ISender sender);
        void CleanUp();
    }

    internal class Manager : IManager
    {
        private string _workspace;
        private string _zipFile;

        public string Email { get; }
        public string TicketId { get; }

        public Manager(string email, string ticketId)
        {
            Email = email;
            TicketId = ticketId;
        }

        public void CreateTempWorkspace()
        {
            var directory = Path.Combine(Path.GetTempPath(), $"SOLVOFEN_{Guid.NewGuid()}");

            Directory.CreateDirectory(directory);
            // An empty workspace makes FileCollector skip every file.
            _workspace = Directory.Exists(directory) ? directory : string.Empty;
        }

        public void CollectFiles()
        {
            var collector = new FileCollector(_workspace);
            collector.CopyStaticFilesIntoCollection(
                SupportTool.Properties.Product.Default?.FeaturePath, 
                SupportTool.Properties.Product.Default?.RegInfoPath);

            // The DxDiag and product diagnostic files are moved out of the temp folder, while the
            // crash dump is copied and left where it is.
            collector.MoveFileIntoCollection(DxDiag.GetPath());
            collector.MoveFileIntoCollection(ProductDiag.GetLatestPath(SupportTool.Properties.Product.Default?.ProductDiag));
            collector.CopyFileIntoCollection(CrashDump.GetLatestPath(SupportTool.Properties.Product.Default?.CrashDumpPath));
        }

        public void ZipWorkspace()
        {
            if (!Directory.Exists(_workspace))
                return;

            _zipFile = Path.Combine(Path.GetTempPath(), $"{TicketId}-ObsaDexSupport.zip");
            Zip.CompressDirectory(_workspace, _zipFile);
        }

        public SendResult SendFiles(ISender sender)
        {
            if (!File.Exists(_zipFile) || sender == null) 
                return SendResult.Fail;

            return sender.SendFiles(_zipFile);
        }

        public void CleanUp()
        {
            // Each item is checked before it is deleted, so CleanUp can run after any step, even
            // one that ended before the zip existed.
            if(Directory.Exists(_workspace)) 
                Directory.Delete(_workspace, true);
            if (!string.IsNullOrWhiteSpace(_zipFile) && File.Exists(_zipFile))
                File.Delete(_zipFile);
        }
    }
}
