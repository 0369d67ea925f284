/*
 * Asynchronously resolves features found in one directory or in each of several directories,
 * returning a Task to await.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Threading.Tasks;

namespace SnagitCommonDotNet.Outputs.Resolver
{
    public interface IFeatureResolver
    {
        Task ResolveFeaturesInDirectoriesAsync(IEnumerable<string> directories);
        Task ResolveFeaturesInDirectoryAsync(string directory);
    }
}
