/*
 * Asynchronous downloads of the output manifest XML and of an output package from a URL, each
 * delivered as Task<string>. Callers must await the task, and any failure surfaces through it. The
 * interface is internal, so only this assembly, plus any assembly granted InternalsVisibleTo, can
 * use it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace SnagitCommonDotNet.Outputs.Utilities
{
    // This is an internal interface that will not be used outside of existing Outputs interfaces
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "We don't want to define any exceptions and in fact we are explicit with defining the exceptions we are deriving from, and this isn't a production facing method")]
    internal interface IOutputDownloader
    {
        Task<string> DownloadOutputManifestXmlAsync();

        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Output", Justification = "While parameter name is 'output' and this method downloads only outputs, in this context the class name is redundant and the method name is most simple way to describe what we are doing.")]
        Task<string> DownloadOutputPackageAsync(string url);
    }
}
