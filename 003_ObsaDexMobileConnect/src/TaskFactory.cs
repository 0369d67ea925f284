using System;
using System.Threading.Tasks;

namespace ObsaDex.MobileConnect
{
    public class TaskFactory : ITaskFactory
    {
        public void StartNew(Action action)
        {
            Task.Factory.StartNew(action);
        }
    }
}
