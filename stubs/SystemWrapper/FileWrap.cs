// Stand-in for the SystemWrapper package (not served): forwards to System.IO.File.
using System.IO;
using SystemInterface.IO;

namespace SystemWrapper.IO
{
    public class FileWrap : IFile
    {
        public bool Exists(string path) => File.Exists(path);

        public string ReadAllText(string path) => File.ReadAllText(path);

        public void WriteAllText(string path, string contents) => File.WriteAllText(path, contents);
    }
}
