using System.IO;

namespace ObsaDex.MobileConnect
{
    public class FileSystem : IFileSystem
    {
        public bool DirectoryExists(string directory) => Directory.Exists(directory);

        public void CreateDirectory(string directory) => Directory.CreateDirectory(directory);

        public void AppendAllText(string fullPath, string text) => File.AppendAllText(fullPath, text);

        public long GetFileLength(string fullPath) => new FileInfo(fullPath).Length;

        public void DeleteFile(string fullPath) => File.Delete(fullPath);

        public bool FileExists(string fullPath) => File.Exists(fullPath);
    }
}
