/*
 * Helpers that quiet an embedded browser through Win32 and COM calls, pick a readable upload file
 * name, and read the host process's version. They keep no state: SuppressScriptErrors only
 * subscribes a handler, so the silencing happens on each later navigation.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Navigation;

namespace OutputUtils
{
    public static class UtilityMethods
    {
        /// <summary>
        /// This will suppress browser LocalStorage for embedded browser windows, not affecting other browser windows. Thanks Internet Explorer!
        /// </summary>
        public static void SuppressCookiePersistence(Window window)
        {
            // InternetSetOption takes its option value by pointer, so one int's worth of COM task
            // memory holds the value 3, and the 4 below is that int's byte size.
            IntPtr pSuppress = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(int)));
            Marshal.StructureToPtr(3, pSuppress, true);
            NativeMethods.InternetSetOption(IntPtr.Zero, 81, pSuppress, 4);
            Marshal.FreeCoTaskMem(pSuppress);
        }

        /// <summary>
        /// A convenient way to tell a single WebBrowser control to suppress script errors.
        /// </summary>
        public static void SuppressScriptErrors(WebBrowser browser)
        {
            browser.Navigated += OnScriptSuppressedBrowserNavigated;
        }

        /// <summary>
        /// Turns on the silent mode of the browser's document once it has navigated.
        /// </summary>
        private static void OnScriptSuppressedBrowserNavigated(object sender, NavigationEventArgs e)
        {
            // Non-WebBrowser senders and documents without the COM service-provider interface are
            // ignored. Otherwise the two fixed GUIDs request a host object, and its Silent
            // property is set through a late-bound property put.
            if (sender is WebBrowser webBrowser && webBrowser.Document is NativeMethods.IOleServiceProvider doc)
            {
                Guid guidService = new Guid("0002DF05-0000-0000-C000-000000000046");
                Guid guidInterface = new Guid("D30C1661-CDAF-11d0-8A3E-00C04FC9E26E");
                doc.QueryService(ref guidService, ref guidInterface, out object docHostObject);
                docHostObject?.GetType().InvokeMember("Silent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.PutDispProperty, null, docHostObject, new object[] { true });
            }
        }

        /// <summary>
        /// If the file is named with a GUID and doesn't have a user-supplied
        /// name then we don't want to show a junky name on sharing services, so
        /// use a date based name instead :)
        /// </summary>
        public static string GetUploadFileName(string filePath)
        {
            var fileName = Path.GetFileNameWithoutExtension(filePath);
            // GetTempPath ends with a separator and GetDirectoryName doesn't, so one is appended
            // before the exact string comparison.
            bool isInTempDirectory = Path.GetDirectoryName(filePath) + Path.DirectorySeparatorChar == Path.GetTempPath();
            // A GUID name or a temp-folder location is enough to switch to the creation-time name,
            // formatted year-month-day_hour-minute-second with dashes.
            if (!Guid.TryParse(fileName, out _) && !isInTempDirectory)
            {
                return fileName;
            }

            FileInfo info = new FileInfo(filePath);
            return info.CreationTime.ToString("yyyy'-'MM'-'dd'_'HH'-'mm'-'ss");
        }

        /// <summary>
        /// Get the version of the product that this plugin is running inside.
        /// This version has the form Major.Minor.Build.
        /// </summary>
        public static string GetProductVersion()
        {
            ProcessModule processModule = Process.GetCurrentProcess().MainModule;

            if (processModule is null)
            {
                return string.Empty;
            }

            Version version = new Version(processModule.FileVersionInfo.ProductVersion);

            return version.ToString(3);
        }
    }
}
