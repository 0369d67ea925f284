/*
 * Runs one document output asynchronously through an ObsaDexOutput, with cancellation and forced
 * cleanup.
 */
using System.Threading.Tasks;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace SnagitCommonDotNet.Outputs
{
    public interface IOutputter
    {
        void CancelOutput();
        Task OutputAsync(ObsaDexOutput output, DocumentInfo docInfo);
        void ForceCleanupAfterOutput();
    }
}
