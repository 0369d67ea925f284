using System;

namespace ObsaDex.MobileConnect
{
    /// <summary>
    /// Singleton for logging concurrently (and without IO)
    /// </summary>
    public interface ILoggingAgent : IDisposable
    {
        /// <summary>
        /// write data to an in memory queue
        /// </summary>
        void Start();

        /// <summary>
        /// commit all log messages to the request log
        /// </summary>
        void Stop();

        /// <summary>
        /// put a log message on the buffer for logging (to file)
        /// </summary>
        void Log(string data);
    }
}
