using System.IO;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public interface IFileAccessor
    {
        bool Exists(string path);

        bool DeleteIfExists(string path);

        string GetParentDirectory(string path);
    }

    public class FileAccessor : IFileAccessor
    {
        public bool Exists(string path)
        {
            return File.Exists(path);
        }

        public bool DeleteIfExists(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
        }

        public string GetParentDirectory(string path)
        {
            return Path.GetDirectoryName(path);
        }
    }
}
