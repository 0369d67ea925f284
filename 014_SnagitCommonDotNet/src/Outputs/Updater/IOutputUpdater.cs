/*
 * Checks a set of outputs for updates and updates a single output, both asynchronously;
 * CanUpdateOutputs says whether updating is possible. The IOutputUpdateInfo objects passed in have
 * settable LatestAvailableVersion and CurrentUpdateState, so an implementation can record its
 * results on them.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace SnagitCommonDotNet.Outputs.Updater
{
    public interface IOutputUpdater
    {
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Output", Justification = "Updating the outputs is the most simple way to describe this method")]
        Task CheckForOutputUpdatesAsync(IEnumerable<IOutputUpdateInfo> outputs);

        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Output", Justification = "Updating the outputs is the most simple way to describe this method")]
        Task UpdateOutputAsync(IOutputUpdateInfo output);

        bool CanUpdateOutputs();
    }
}
