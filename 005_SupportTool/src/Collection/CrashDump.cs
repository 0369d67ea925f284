/*
 * Finds the most recently written file in a crash dump folder and returns its full path, or an
 * empty string. The folder path may contain environment variables.
 */
using System;
using System.IO;
using System.Linq;
using System.Security;

namespace SupportTool.Collection
{
    internal class CrashDump
    {
        public static string GetLatestPath(string crashDumpPath)
        {
            var expandedCrashDumpPath = Environment.ExpandEnvironmentVariables(crashDumpPath);
            if (string.IsNullOrWhiteSpace(expandedCrashDumpPath) || !Directory.Exists(expandedCrashDumpPath))
                return string.Empty;

            try
            {
                // First() throws when the folder has no files; the catch below logs that and
                // returns an empty string.
                var dir = new DirectoryInfo(expandedCrashDumpPath);
                
                // Last modified test 
                return dir.GetFiles().Where(x => x != null).OrderByDescending(x => x.LastWriteTime).First()?.FullName;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return string.Empty;
        }
    }
}
