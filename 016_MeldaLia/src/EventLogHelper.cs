using System;
using System.Diagnostics;

namespace MeldaLia
{
    public static class EventLogHelper
    {
        const string Source = "ObsaDex Updater";

        public static void WriteTypeEntry(Exception e, EventLogEntryType type)
        {
            WriteTypeEntry(e.ToString(), type);
        }

        public static void WriteTypeEntry(string message, EventLogEntryType type)
        {
            Logging.Info(type + ": " + message);
            try
            {
                EventLog.WriteEntry(Source, message, type);
            }
            catch (Exception e) when (e is InvalidOperationException || e is System.Security.SecurityException || e is System.ComponentModel.Win32Exception)
            {
                Logging.Exception(e);
            }
        }
    }
}
