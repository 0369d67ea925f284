using System;
using System.IO;
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.SystemWrapper
{
    public interface IReadOnlyStreamWrap : IDisposable
    {
        int Read(byte[] buffer, int offset, int count);
    }

    public interface IFile
    {
        Task<bool> ExistsAsync(string path);

        Task<Stream> OpenReadAsync(string path);
    }
}
