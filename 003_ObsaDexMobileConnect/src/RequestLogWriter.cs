using System;
using System.IO;

namespace ObsaDex.MobileConnect
{
    public class RequestLogWriter : IRequestLogWriter
    {
        private const long _maxLogSize = 1024 * 1024;
        private readonly IFileSystem _fileSystem;

        public RequestLogWriter(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public static string LogDirectory =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ObsaDex", "SOLVOFENConnect");

        public static string LogPath => Path.Combine(LogDirectory, "RequestLog.txt");

        public void Write(string dataToLog)
        {
            if (!_fileSystem.DirectoryExists(LogDirectory))
                _fileSystem.CreateDirectory(LogDirectory);

            if (_fileSystem.FileExists(LogPath) && _fileSystem.GetFileLength(LogPath) > _maxLogSize)
                _fileSystem.DeleteFile(LogPath);

            _fileSystem.AppendAllText(LogPath, dataToLog + Environment.NewLine);
        }
    }
}
