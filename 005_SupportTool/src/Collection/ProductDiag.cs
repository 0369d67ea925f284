/*
 * Returns the full path of the newest file in the temp folder whose name starts with the given
 * prefix. A blank prefix or no matching file gives an empty string.
 */
using System.IO;
using System.Linq;

namespace SupportTool.Collection
{
    internal class ProductDiag
    {
        public static string GetLatestPath(string productDiag)
        {
            if (string.IsNullOrWhiteSpace(productDiag))
                return string.Empty;

            var dir = new DirectoryInfo(Path.GetTempPath());
            // This check keeps First below from throwing when no file matches.
            if (dir.EnumerateFiles($"{productDiag}*", SearchOption.TopDirectoryOnly).Any())
            {
                // Last modified test 
                return dir.GetFiles().Where(x => x != null).Where(x => x.Name.StartsWith(productDiag)).OrderByDescending(x => x.LastWriteTime).First()?.FullName;
            }

            return string.Empty;
        }
    }
}
