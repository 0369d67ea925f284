/*
 * Reports whether the current WPF application has any window open and whether the calling thread
 * is inside a modal loop.
 */
using System.Windows;
using System.Windows.Interop;

namespace SnagitCommonDotNet.Utilities
{
    public class WindowUtil : IWindowUtil
    {
        public bool AreWindowsOpen()
        {
            return Application.Current.Windows.Count > 0;
        }

        public bool IsModalWindowActive()
        {
            return ComponentDispatcher.IsThreadModal;
        }
    }
}
