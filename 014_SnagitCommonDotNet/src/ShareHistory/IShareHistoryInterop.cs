/*
 * Share-history interop contract with a single parameterless Refresh call.
 */
using System.Diagnostics.CodeAnalysis;

namespace SnagitCommonDotNet.ShareHistory
{
    public interface IShareHistoryInterop
    {
        void Refresh();
    }
}
