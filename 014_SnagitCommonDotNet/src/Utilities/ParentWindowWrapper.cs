using System;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>The host's main window as the managed side sees it: the host reports its handle and state changes.</summary>
    public class ParentWindowWrapper : IParentWindowWrapper, IParentWindowWrapperInterop
    {
        public IntPtr Handle { get; private set; }

        public bool IsMaximized { get; private set; }

        public event EventHandler WindowBeforeClosing;

        public void SetRootHandle(IntPtr handle)
        {
            Handle = handle;
        }

        public void NotifyWindowActivated(bool activated)
        {
        }

        public void NotifyPositionChanged(bool isMaximized)
        {
            IsMaximized = isMaximized;
        }

        public void NotifyWindowHidden()
        {
        }

        public void NotifyBeforeWindowClosing()
        {
            WindowBeforeClosing?.Invoke(this, EventArgs.Empty);
        }

        public void NotifyWindowClosing(bool closing)
        {
            if (closing)
            {
                Handle = IntPtr.Zero;
            }
        }

        public void NotifyMouseLButtonDown()
        {
        }

        public void UpdateDpi()
        {
        }
    }
}
