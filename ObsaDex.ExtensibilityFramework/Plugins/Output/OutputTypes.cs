using System;

namespace ObsaDex.ExtensibilityFramework.Plugins.Output
{
    public enum OutputThreadingMode
    {
        Foreground,
        UiThread = Foreground,
        SingleBackgroundThread,
        ThreadPool
    }

    public enum OutputResult
    {
        Succeeded,
        Success = Succeeded,
        Failed,
        Cancelled
    }

    public enum MenuItemOutputTiming
    {
        MenuItemClick,
        Immediate = MenuItemClick,
        QueueOutput,
        Default = QueueOutput,
        CompleteOutput
    }

    public interface IOutputListener
    {
    }

    public interface IOutputMenuItem
    {
    }

    public class ButtonOutputMenuItem : IOutputMenuItem
    {
        public ButtonOutputMenuItem(string text, Action callback, MenuItemOutputTiming outputTiming)
        {
            Text = text;
            Callback = callback;
            OutputTiming = outputTiming;
        }

        public string Text { get; }

        public Action Callback { get; }

        public MenuItemOutputTiming OutputTiming { get; }
    }

    public class SeparatorOutputMenuItem : IOutputMenuItem
    {
    }

    public struct OutputResultInfo
    {
        public OutputResult Result { get; set; }

        public object ClipboardData { get; set; }

        public string OutputLocation { get; set; }

        public string Message { get; set; }

        public Action OpenOutputDestinationAction { get; set; }
    }
}
