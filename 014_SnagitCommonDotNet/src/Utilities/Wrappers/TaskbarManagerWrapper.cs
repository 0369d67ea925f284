using Microsoft.WindowsAPICodePack.Taskbar;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public interface ITaskbarManager
    {
        bool GetIsPlatformSupported();

        void SetProgressState(TaskbarProgressBarState state);

        void SetProgressValue(int currentValue, int maximumValue);
    }

    public class TaskbarManagerWrapper : ITaskbarManager
    {
        public bool GetIsPlatformSupported()
        {
            return TaskbarManager.IsPlatformSupported;
        }

        public void SetProgressState(TaskbarProgressBarState state)
        {
            TaskbarManager.Instance.SetProgressState(state);
        }

        public void SetProgressValue(int currentValue, int maximumValue)
        {
            TaskbarManager.Instance.SetProgressValue(currentValue, maximumValue);
        }
    }
}
