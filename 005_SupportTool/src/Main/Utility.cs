/*
 * Holds the two-valued send result and a helper that keeps a single copy of the program running.
 * When another process with the same executable name exists, the helper restores that process's
 * main window and brings it to the front. It then kills the current process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ObsaDex.Win32;
using SupportTool.Collection;

namespace SupportTool.Main
{
    public enum SendResult
    {
        Success,
        Fail
    }

    public static class WindowHelper
    {
        public static void RestrictToSingleInstance()
        {
            var processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetEntryAssembly()?.Location));
            // Processes are matched by executable name only, so the count includes this process
            // and a value above 1 means another copy is running.
            if (processes.Length > 1)
            {
                Process currentProcess = Process.GetCurrentProcess();
                BringProcessToFront(processes.FirstOrDefault(process => process?.Id != currentProcess.Id));
                currentProcess.Kill();
            }
        }

        private static void BringProcessToFront(Process process)
        {
            if (process == null)
                return;

            IntPtr handle = process.MainWindowHandle;
            // A minimized window is restored first, because bringing it to the front alone would
            // leave it minimized.
            if (User32.IsIconic(handle))
                User32.ShowWindow(handle, ShowWindowCmd.SW_RESTORE);

            User32.SetForegroundWindow(handle);
        }
    }
}
