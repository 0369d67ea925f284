/*
 * Contract for fetching resources from a remote source asynchronously.
 */
using System.Threading.Tasks;

namespace DynamicResources
{
    public interface IResourceDownloader
    {
        Task DownloadResources();
    }
}
