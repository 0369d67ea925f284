/*
 * Defines the sender contract, which is a status header, a status message and a SendFiles call.
 * SendToDesktop fulfils it by moving the files to the current user's desktop instead of uploading
 * them. Its status starts as the saving texts and switches to the saved texts, which list the file
 * names, once every move is done.
 */
using System;
using System.IO;

namespace SupportTool.Main
{
    internal interface ISender
    {
        string StatusHeader { get; }
        string StatusMessage { get; }
        SendResult SendFiles(params string[] files);
    }

    internal class SendToDesktop : ISender
    {
        private readonly string _ticket;
        private readonly string _email;
        public string StatusHeader { get; private set; }
        public string StatusMessage { get; private set; }


        public SendToDesktop(string ticket, string email)
        {
            _ticket = ticket;
            _email = email;
            StatusHeader = Resources.SavingHeader;
            StatusMessage = Resources.SavingMessage;
        }

        public SendResult SendFiles(params string[] files)
        {
            string filePaths = String.Empty;
            foreach (var file in files)
            {
                var desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                var fileInfo = new FileInfo(file);
                var destinationPath = Path.Combine(desktopPath, fileInfo.Name);

                // Any file of the same name already on the desktop is deleted first, because
                // File.Move fails when the target exists.
                if (File.Exists(destinationPath))
                    File.Delete(destinationPath);

                File.Move(file, destinationPath);

                // Builds a comma-separated list of names; moving a.zip and then b.zip gives
                // "a.zip, b.zip".
                filePaths += String.IsNullOrEmpty(filePaths) ? fileInfo.Name : ", " + fileInfo.Name;
            }

            StatusHeader = Resources.SavedHeader;
            StatusMessage = String.Format(Resources.SavedMessage, filePaths);

            return SendResult.Success;
        }
    }
}
