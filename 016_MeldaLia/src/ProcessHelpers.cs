using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace MeldaLia
{
    public static class ProcessHelpers
    {
        /// <summary>
        /// Whether a process of this program runs; takes a file name ("X.exe") or a full exe path.
        /// </summary>
        public static bool IsRunning(string exeNameOrPath)
        {
            var name = ProgramName(exeNameOrPath);
            var running = false;
            foreach (var process in Process.GetProcesses())
            {
                using (process)
                {
                    try
                    {
                        running |= String.Equals(process.ProcessName, name, StringComparison.OrdinalIgnoreCase)
                            || (process.ProcessName.StartsWith("mono", StringComparison.Ordinal) && MonoProgramName(process.Id) == name.ToUpperInvariant());
                    }
                    catch (InvalidOperationException)
                    {
                        // exited meanwhile
                    }
                }
            }
            return running;
        }

        static string ProgramName(string path)
        {
            return Path.GetFileNameWithoutExtension(path.Replace('\\', '/'));
        }

        /// <summary>
        /// Mono names a managed program's process after the runtime; its command line holds the exe.
        /// </summary>
        static string MonoProgramName(int processId)
        {
            try
            {
                var exe = File.ReadAllText("/proc/" + processId + "/cmdline").Split('\0')
                    .FirstOrDefault(arg => arg.EndsWith(".exe", StringComparison.OrdinalIgnoreCase));
                return exe == null ? null : ProgramName(exe).ToUpperInvariant();
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
        }
    }
}
