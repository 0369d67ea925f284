/*
 * Runs dxdiag once, in the static constructor, to write a text report to the temp folder, and
 * exposes that report's path. The first use of the class blocks until dxdiag exits, and later
 * calls to GetPath reuse the stored path.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace SupportTool.Collection
{
    internal class DxDiag
    {
        private static readonly string _dxDiagPath;

        static DxDiag()
        {
            var tool = new ProcessStartInfo {FileName = "dxdiag.exe"};

            var path = Path.Combine(Path.GetTempPath(), "DxDiag.txt");
            // Deleting first means a report left by an earlier run is never taken for the new one.
            if (File.Exists(path))
                File.Delete(path);

            try
            {
                CreateDxDiagFile(tool, path);
                // Reached only when CreateDxDiagFile returns without throwing. A non-zero exit
                // code leaves the path unset, so GetPath returns an empty string.
                _dxDiagPath = path;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public static string GetPath()
        {
            return !string.IsNullOrEmpty(_dxDiagPath) ? _dxDiagPath : string.Empty;
        }

        private static void CreateDxDiagFile(ProcessStartInfo psi, string path)
        {
            if (psi == null) return;

            // /t makes dxdiag write its text report to the quoted path.
            psi.Arguments = $"/t \"{path}\"";
            using (var pr = Process.Start(psi))
            {
                pr?.WaitForExit();

                if (pr != null && pr.ExitCode != 0)
                {
                    throw (new Exception($"DXDIAG failed with exit code {pr.ExitCode}"));
                }
            }
        }
    }
}
