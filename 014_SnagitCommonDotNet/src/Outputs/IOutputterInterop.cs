/*
 * Like IOutputter, but takes an output id and returns void, so nothing can be awaited.
 */
using System.Security;
using System.Security.Policy;

namespace SnagitCommonDotNet.Outputs
{
    public interface IOutputterInterop
    {
        void OutputAsync(string id, DocumentInfo docInfo);
        void ForceCleanupAfterOutput();
    }
}
