// Stand-in for the SystemWrapper.Interfaces package (not served): only the members callers use.
namespace SystemInterface.IO
{
    public interface IFile
    {
        bool Exists(string path);
        string ReadAllText(string path);
        void WriteAllText(string path, string contents);
    }
}
