using System;
using System.Diagnostics;
using System.Globalization;

namespace ObsaDex.Logging
{
    public static class Log
    {
        public static void Info(string message)
        {
            Write("INFO", message);
        }

        public static void Warning(string message)
        {
            Write("WARN", message);
        }

        public static void Exception(Exception exception)
        {
            Write("ERROR", exception?.ToString());
        }

        private static void Write(string level, string message)
        {
            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:O} [{1}] {2}", DateTime.Now, level, message));
        }
    }
}
