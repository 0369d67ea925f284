using System.Diagnostics;

namespace ValneRa
{
    class ProcessHandler
    {
        /// <summary>
        /// Runs a program hidden and returns its exit code.
        /// </summary>
        public int OpenProcess(string path, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(path, arguments) { UseShellExecute = false, CreateNoWindow = true }))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
