using System;
using System.IO;
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.SystemWrapper
{
    public interface IReadOnlyStreamWrap : IDisposable
    {
        long Length { get; }

        int Read(byte[] buffer, int offset, int count);

        void Close();
    }

    public interface IFile
    {
        Task<bool> ExistsAsync(string path);

        Task<Stream> OpenReadAsync(string path);
    }

    public class FileWrap : IFile
    {
        public Task<bool> ExistsAsync(string path) => Task.FromResult(File.Exists(path));

        public Task<Stream> OpenReadAsync(string path) => Task.FromResult<Stream>(File.OpenRead(path));
    }
}
