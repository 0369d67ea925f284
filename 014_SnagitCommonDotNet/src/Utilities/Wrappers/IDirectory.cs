using System.IO;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public interface IDirectory
    {
        bool CanWriteToDirectory(string path);

        bool CreateDirectoryIfItDoesntExist(string path);

        bool DeleteIfExists(string path);

        bool Exists(string path);

        string[] GetDirectories(string path);

        string[] GetFiles(string path, string searchPattern, SearchOption searchOption);

        bool Move(string sourcePath, string destinationPath);
    }
}
