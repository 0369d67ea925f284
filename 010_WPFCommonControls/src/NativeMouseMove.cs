/*
 * Installs a low-level Windows mouse hook through user32, so subscribers hear about mouse activity
 * anywhere on the desktop. The hook exists only while the MouseMove event has at least one
 * handler: adding a handler installs it when the stored handle is zero, and removing the last
 * handler uninstalls it. The hook handle and the callback delegate are shared static state. The
 * delegate is kept in a field so it stays reachable while native code holds a pointer to it.
 * Native failures during install or uninstall surface as Win32Exception.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace WPFCommonControls
{


    /// <summary>
    /// Intercepts Mouse Move events system wide (even when the application is deactivated).
    /// </summary>
    public static class NativeMouseMove
    {
        /// <summary>
        /// Hook type id passed to SetWindowsHookEx to request the low-level mouse hook.
        /// </summary>
        const int WH_MOUSE_LL = 14;

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern int SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern int UnhookWindowsHookEx(int idHook);
        [DllImport("user32.dll", CharSet = CharSet.Auto,
            CallingConvention = CallingConvention.StdCall)]
        private static extern int CallNextHookEx(int idHook, int nCode, int wParam, IntPtr lParam);


        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, uint dwFlags);
        private const uint LOAD_LIBRARY_SEARCH_SYSTEM32 = 0x00000800;
        /// <summary>
        /// Zero means no hook is installed; any other value is the handle returned by
        /// SetWindowsHookEx.
        /// </summary>
        static private int s_MouseHookHandle = 0;

        delegate int HookProc(int nCode, int wParam, IntPtr lParam);

        static HookProc s_MouseDelegate;

        public static event MouseEventHandler MouseMove
        {
            // The install step runs before the handler is stored, so if installing throws, the
            // handler is never added.
            add
            {
                EnsureSubscribedToGlobalMouseEvents();
                _MouseMove += value;
            }

            // The handler is removed first so the emptiness check that follows sees the updated
            // list.
            remove
            {
                _MouseMove -= value;
                TryUnsubscribeFromGlobalMouseEvents();
            }
        }
        private static event MouseEventHandler _MouseMove = null;

        static void EnsureSubscribedToGlobalMouseEvents()
        {
            // install Mouse hook only if it is not installed and must be installed
            if (s_MouseHookHandle == 0)
            {
                // Stored in a static field before being handed to native code, which keeps the
                // delegate alive for as long as the hook can call it.
                s_MouseDelegate = MouseHookProc;
                // The module handle for user32, loaded only from the system directory, is passed
                // as hMod when the hook is installed.
                var hInstance = LoadLibraryEx(NeverTranslateNS.NeverTranslateClass.NeverTranslate("user32.dll"), IntPtr.Zero, LOAD_LIBRARY_SEARCH_SYSTEM32);
                //install hook
                s_MouseHookHandle = SetWindowsHookEx(
                    WH_MOUSE_LL,
                    s_MouseDelegate,
                    hInstance,
                    0);
                //If SetWindowsHookEx fails.
                if (s_MouseHookHandle == 0)
                {
                    //Returns the error code returned by the last unmanaged function called using platform invoke that has the DllImportAttribute.SetLastError flag set. 
                    int errorCode = Marshal.GetLastWin32Error();
                    //Initializes and throws a new instance of the Win32Exception class with the specified error. 
                    throw new Win32Exception(errorCode);
                }
            }
        }

        static void TryUnsubscribeFromGlobalMouseEvents()
        {
            //if no subsribers are registered unsubsribe from hook
            if (_MouseMove == null)
            {
                ForceUnsunscribeFromGlobalMouseEvents();
            }
        }

        /// <summary>
        /// unregisters hook
        /// </summary>
        static void ForceUnsunscribeFromGlobalMouseEvents()
        {
            // A zero handle means there is nothing to uninstall, so repeated calls do nothing.
            if (s_MouseHookHandle != 0)
            {
                //uninstall hook
                int result = UnhookWindowsHookEx(s_MouseHookHandle);
                //reset invalid handle
                s_MouseHookHandle = 0;
                //free up for GC
                s_MouseDelegate = null;
                //if failed and exception must be thrown
                if (result == 0)
                {
                    //Returns the error code returned by the last unmanaged function called using platform invoke that has the DllImportAttribute.SetLastError flag set. 
                    int errorCode = Marshal.GetLastWin32Error();
                    //Initializes and throws a new instance of the Win32Exception class with the specified error. 
                    throw new Win32Exception(errorCode);
                }
            }
        }


        /// <summary>
        /// Called for each low-level mouse notification on the thread that installed the hook. A
        /// negative nCode means the message is only passed on.
        /// </summary>
        static int MouseHookProc(int nCode, int wParam, IntPtr lParam)
        {
            if (nCode >= 0)
            {
                RaiseMouseMoveEvent();
            }
            // Always forwards to the next hook so the rest of the chain still receives the
            // message.
            return CallNextHookEx(s_MouseHookHandle, nCode, wParam, lParam);
        }

        private static void RaiseMouseMoveEvent()
        {
            // The sender is null because the event is static. The args carry the primary mouse
            // device and a zero timestamp, so handlers must query the position themselves.
            _MouseMove?.Invoke(null, new MouseEventArgs(Mouse.PrimaryDevice, 0));
        }
    }
}
