using System;
using System.Globalization;
using System.IO;

namespace MeldaLia
{
    /// <summary>
    /// Appends the updater's log lines to Updater.log in the settings folder.
    /// </summary>
    public static class Logging
    {
        static readonly object _lock = new object();

        public static void Info(string message)
        {
            Write("INFO", message);
        }

        public static void Error(string message)
        {
            Write("ERROR", message);
        }

        public static void Exception(Exception e)
        {
            Write("EXCEPTION", e.ToString());
        }

        static void Write(string level, string message)
        {
            var line = String.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}: {3}{4}",
                DateTime.Now, System.Diagnostics.Process.GetCurrentProcess().Id, level, message, Environment.NewLine);
            lock (_lock)
            {
                try
                {
                    File.AppendAllText(Path.Combine(SettingFileHelper.SettingsFolder, "Updater.log"), line);
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
