/*
 * Compresses a directory's contents into a zip at the fastest level and replaces any zip already
 * at that path. Blank or missing inputs do nothing.
 */
using System.IO;
using System.IO.Compression;

namespace SupportTool.Collection
{
    internal class Zip
    {
        public static void CompressDirectory(string dir, string zipPath)
        {
            if (string.IsNullOrWhiteSpace(dir) || !Directory.Exists(dir) || string.IsNullOrWhiteSpace(zipPath))
                return;

            if (File.Exists(zipPath))
                File.Delete(zipPath);
            ZipFile.CreateFromDirectory(dir, zipPath, CompressionLevel.Fastest, false);
        }
    }
}
