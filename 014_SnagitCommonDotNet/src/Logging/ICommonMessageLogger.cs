namespace SnagitCommonDotNet.Logging
{
    using System;
    using Utilities.MessageBoxes;

    /// <summary>
    /// An interface that combines MessageBoxFactory and MessageLogger
    /// </summary>
    /// <remarks>Validator and Version are passed in to support plugin/extension logging</remarks>
    public interface ICommonMessageLogger
    {
        /// <summary>
        /// Log a critical message
        /// </summary>
        void LogCritical(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Show a contextual critical message box and log a critical message
        /// </summary>
        void LogAndMessageCritical(ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Show a generic critical message box and log a critical message
        /// </summary>
        void LogAndMessageCritical(MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Log an exception
        /// </summary>
        void LogException(Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Show a contextual message box for an exception and log the exception
        /// </summary>
        void LogAndMessageException(ContextualMessageBoxType errorType, Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Show a generic message box for an exception and log the exception
        /// </summary>
        void LogAndMessageException(MessageBoxType errorType, Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Log an error message
        /// </summary>
        void LogError(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Show a contextual error message box and log an error message
        /// </summary>
        void LogAndMessageError(ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Show a generic error message box and log an error message
        /// </summary>
        void LogAndMessageError(MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Log a warning message
        /// </summary>
        void LogWarning(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Show a contextual warning message box and log a warning message
        /// </summary>
        void LogAndMessageWarning(ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Show a generic warning message box and log a warning message
        /// </summary>
        void LogAndMessageWarning(MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Log an info message
        /// </summary>
        void LogInfo(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Show a contextual info message box and log an info message
        /// </summary>
        void LogAndMessageInfo(ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Show a generic info message box and log an info message
        /// </summary>
        void LogAndMessageInfo(MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Log a verbose message
        /// </summary>
        void LogVerbose(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Show a contextual verbose message box and log a verbose message
        /// </summary>
        void LogAndMessageVerbose(ContextualMessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Show a generic verbose message box and log a verbose message
        /// </summary>
        void LogAndMessageVerbose(MessageBoxType errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);
    }
}
