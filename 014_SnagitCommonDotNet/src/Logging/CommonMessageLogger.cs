namespace SnagitCommonDotNet.Logging
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using Utilities.MessageBoxes;

    /// <summary>Writes leveled log lines to the trace listeners and, for the LogAndMessage calls, shows the matching message box.</summary>
    public class CommonMessageLogger : ICommonMessageLogger
    {
        private readonly IMessageBoxFactory _messageBoxFactory;

        public CommonMessageLogger(IMessageBoxFactory messageBoxFactory)
        {
            _messageBoxFactory = messageBoxFactory;
        }

        public void LogCritical(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => Write("CRITICAL", logMsg, callerPath, callerName, lineNumber);

        public void LogAndMessageCritical(ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => WriteAndShow(errorType, "CRITICAL", logMsg, callerPath, callerName, lineNumber);

        public void LogAndMessageCritical(MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => WriteAndShow(errorType, "CRITICAL", logMsg, callerPath, callerName, lineNumber);

        public void LogException(Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0) => Write("EXCEPTION", ex?.ToString(), callerPath, callerName, lineNumber);

        public void LogAndMessageException(ContextualMessageBoxType errorType, Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0) => WriteAndShow(errorType, "EXCEPTION", ex?.ToString(), callerPath, callerName, lineNumber, ex?.Message);

        public void LogAndMessageException(MessageBoxType errorType, Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0) => WriteAndShow(errorType, "EXCEPTION", ex?.ToString(), callerPath, callerName, lineNumber);

        public void LogError(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => Write("ERROR", logMsg, callerPath, callerName, lineNumber);

        public void LogAndMessageError(ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => WriteAndShow(errorType, "ERROR", logMsg, callerPath, callerName, lineNumber);

        public void LogAndMessageError(MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => WriteAndShow(errorType, "ERROR", logMsg, callerPath, callerName, lineNumber);

        public void LogWarning(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => Write("WARNING", logMsg, callerPath, callerName, lineNumber);

        public void LogAndMessageWarning(ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => WriteAndShow(errorType, "WARNING", logMsg, callerPath, callerName, lineNumber);

        public void LogAndMessageWarning(MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => WriteAndShow(errorType, "WARNING", logMsg, callerPath, callerName, lineNumber);

        public void LogInfo(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => Write("INFO", logMsg, callerPath, callerName, lineNumber);

        public void LogAndMessageInfo(ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => WriteAndShow(errorType, "INFO", logMsg, callerPath, callerName, lineNumber);

        public void LogAndMessageInfo(MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => WriteAndShow(errorType, "INFO", logMsg, callerPath, callerName, lineNumber);

        public void LogVerbose(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => Write("VERBOSE", logMsg, callerPath, callerName, lineNumber);

        public void LogAndMessageVerbose(ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => WriteAndShow(errorType, "VERBOSE", logMsg, callerPath, callerName, lineNumber);

        public void LogAndMessageVerbose(MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => WriteAndShow(errorType, "VERBOSE", logMsg, callerPath, callerName, lineNumber);

        private void WriteAndShow(ContextualMessageBoxType errorType, string level, string logMsg, string callerPath, string callerName, int lineNumber, string context = null)
        {
            Write(level, logMsg, callerPath, callerName, lineNumber);
            _messageBoxFactory.ShowContextualMessageBox(errorType, context ?? logMsg);
        }

        private void WriteAndShow(MessageBoxType errorType, string level, string logMsg, string callerPath, string callerName, int lineNumber)
        {
            Write(level, logMsg, callerPath, callerName, lineNumber);
            _messageBoxFactory.ShowMessageBox(errorType, false);
        }

        private static void Write(string level, string logMsg, string callerPath, string callerName, int lineNumber)
        {
            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:O} [{1}] {2}({3}) {4}: {5}", DateTime.Now, level, callerPath, lineNumber, callerName, logMsg));
        }
    }
}
