using System.Collections.Concurrent;
using ObsaDex.DependencyInjection;

namespace ObsaDex.MobileConnect
{
    public class LoggingAgent : ILoggingAgent
    {
        private readonly ConcurrentQueue<string> _queue = new ConcurrentQueue<string>();
        private volatile bool _started;

        public void Start()
        {
            _started = true;
        }

        public void Stop()
        {
            _started = false;
            if (_queue.IsEmpty)
                return;

            var writer = Dependency.DependencyContainer.Resolve<IRequestLogWriter>();
            while (_queue.TryDequeue(out var data))
            {
                writer.Write(data);
            }
        }

        public void Log(string data)
        {
            if (_started)
                _queue.Enqueue(data);
        }

        public void Dispose()
        {
            while (_queue.TryDequeue(out _))
            {
            }
        }
    }
}
