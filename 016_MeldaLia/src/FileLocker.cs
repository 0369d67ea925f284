using System;
using System.Threading;

namespace MeldaLia
{
    /// <summary>
    /// Holds the machine-wide settings file lock for its lifetime, waiting at most the given time for it.
    /// </summary>
    public sealed class FileLocker : IDisposable
    {
        readonly Mutex _mutex = new Mutex(false, @"Global\ObsaDexUpdaterSettingsFile");
        readonly bool _owned;

        public FileLocker(int millisecondsToWait)
        {
            try
            {
                _owned = _mutex.WaitOne(millisecondsToWait);
            }
            catch (AbandonedMutexException)
            {
                _owned = true;
            }
        }

        public void Dispose()
        {
            if (_owned)
            {
                _mutex.ReleaseMutex();
            }
            _mutex.Dispose();
        }
    }
}
