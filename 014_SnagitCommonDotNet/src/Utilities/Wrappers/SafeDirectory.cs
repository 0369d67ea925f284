using System;
using System.IO;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>Directory operations that report failure as false or an empty list instead of throwing.</summary>
    public class SafeDirectory : IDirectory
    {
        public bool CanWriteToDirectory(string path)
        {
            try
            {
                var probe = Path.Combine(path, Path.GetRandomFileName());
                using (File.Create(probe, 1, FileOptions.DeleteOnClose))
                {
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool CreateDirectoryIfItDoesntExist(string path)
        {
            return Try(() => Directory.CreateDirectory(path));
        }

        public bool DeleteIfExists(string path)
        {
            return Try(() =>
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            });
        }

        public bool Exists(string path)
        {
            return Directory.Exists(path);
        }

        public string[] GetDirectories(string path)
        {
            string[] result = new string[0];
            Try(() => result = Directory.GetDirectories(path));
            return result;
        }

        public string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            string[] result = new string[0];
            Try(() => result = Directory.GetFiles(path, searchPattern, searchOption));
            return result;
        }

        public bool Move(string sourcePath, string destinationPath)
        {
            return Try(() => Directory.Move(sourcePath, destinationPath));
        }

        private static bool Try(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException || ex is System.Security.SecurityException)
            {
                return false;
            }
        }
    }
}
