// Stand-in for the Windows API Code Pack taskbar (not served): progress state and value on the main window's taskbar button, through WPF's TaskbarItemInfo.
using System;
using System.Windows;
using System.Windows.Shell;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState
    {
        NoProgress = 0,
        Indeterminate = 1,
        Normal = 2
    }

    public class TaskbarManager
    {
        public static TaskbarManager Instance { get; } = new TaskbarManager();

        public static bool IsPlatformSupported => Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 1);

        public void SetProgressState(TaskbarProgressBarState state)
        {
            var info = GetTaskbarItemInfo();
            if (info != null)
            {
                info.ProgressState = (TaskbarItemProgressState)Enum.Parse(typeof(TaskbarItemProgressState), state.ToString() == "NoProgress" ? "None" : state.ToString());
            }
        }

        public void SetProgressValue(int currentValue, int maximumValue)
        {
            var info = GetTaskbarItemInfo();
            if (info != null && maximumValue > 0)
            {
                info.ProgressValue = (double)currentValue / maximumValue;
            }
        }

        private static TaskbarItemInfo GetTaskbarItemInfo()
        {
            var window = Application.Current?.MainWindow;
            if (window == null)
            {
                return null;
            }

            return window.TaskbarItemInfo ?? (window.TaskbarItemInfo = new TaskbarItemInfo());
        }
    }
}
