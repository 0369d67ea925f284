/*
 * Copies or moves single files into a workspace folder under their bare file names. A blank or
 * missing file, or a blank workspace, is skipped without any message. IO errors are printed to the
 * console rather than thrown, so one failing file does not stop the rest.
 */
using System;
using System.IO;

namespace SupportTool.Collection
{
    internal class FileCollector
    {
        private readonly string _workspace;
        public FileCollector(string workspace)
        {
            _workspace = workspace;
        }

        public void CopyFileIntoCollection(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath) || string.IsNullOrWhiteSpace(_workspace))
                return;

            try
            {
                // File.Copy does not overwrite here, so a second file with the same name already
                // in the workspace fails and is only logged; the first copy stays.
                File.Copy(filePath, Path.Combine(_workspace, Path.GetFileName(filePath)));
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }

        public void MoveFileIntoCollection(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath) || string.IsNullOrWhiteSpace(_workspace))
                return;

            try
            {
                // Directory.Move also accepts a file path, and it removes the file from its source
                // folder.
                Directory.Move(filePath, Path.Combine(_workspace, Path.GetFileName(filePath)));
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }

        public void CopyStaticFilesIntoCollection(params string[] filePaths)
        {
            foreach (var filePath in filePaths)
            {
                if (!string.IsNullOrEmpty(filePath))
                {
                    CopyFileIntoCollection(Environment.ExpandEnvironmentVariables(filePath));
                }
            }
        }
    }
}
