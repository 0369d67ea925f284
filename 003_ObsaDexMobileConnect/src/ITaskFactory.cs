using System;

namespace ObsaDex.MobileConnect
{
    public interface ITaskFactory
    {
        /// <summary>
        /// Start a task asynchronously, purpose is to make code that uses tasks more testable
        /// </summary>
        /// <param name="action">your action to execute</param>
        void StartNew(Action action);
    }
}
