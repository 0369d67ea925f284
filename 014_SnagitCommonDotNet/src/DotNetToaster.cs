/*
 * Shows a notification toast. It builds a ToasterViewModel from the caller's title, body, icon,
 * link string and optional view action, assigns it to one shared ToasterPopup and opens that
 * popup. The icon-handle overload converts the native icon to a BitmapSource. It then supplies a
 * view action that passes the link string to Process.Start and delegates to the BitmapSource
 * overload.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet
{
    public class DotNetToaster : IToaster, IToasterInterop
    {
        /// <summary>
        /// Created on the first toast and reused afterwards, so each new toast replaces the content
        /// of any toast already on screen.
        /// </summary>
        private readonly Lazy<ToasterPopup> _popup = new Lazy<ToasterPopup>(() => new ToasterPopup());

        public void ShowToaster(string title, string body, BitmapSource icon, string clipboardStr, Action viewOutputAction)
        {
            // Exceptions thrown by the caller's action are swallowed here, so a failing action
            // never escapes the button command.
            var viewOutputCommand = new RelayCommand(() =>
            {
                try
                {
                    viewOutputAction.Invoke();
                }
                catch
                {
                    //we failed to invoke (user probably closed thr app
                }
            });

            var vm = new ToasterViewModel
            {
                Title = title,
                Body = body,
                Icon = icon,
                CanViewOutput = viewOutputAction != null,
                CanGetLink = !string.IsNullOrEmpty(clipboardStr),
                ViewOutputCommand = viewOutputAction != null ? viewOutputCommand : null,
                GetLinkCommand = new RelayCommand(() =>
                {
                    // copy=true keeps the text on the clipboard after the process exits, and the
                    // call attempts the write 2 times, 200 ms apart, if the clipboard is busy.
                    System.Windows.Forms.Clipboard.SetDataObject(clipboardStr, true, 2, 200);
                }),
            };

            var popup = _popup.Value;
            popup.DataContext = vm;
            popup.IsOpen = true;
        }
        public void ShowToaster(string title, string body, IntPtr iconHandle, string clipboardStr)
        {
            Action viewOutputAction = () =>
            {
                System.Diagnostics.Process.Start(clipboardStr);
            };

            const int width = 0;
            const int height = 0;

            ((IToaster)this).ShowToaster(title, body, Imaging.CreateBitmapSourceFromHIcon(iconHandle, new Int32Rect(0, 0, width, height), BitmapSizeOptions.FromEmptyOptions()), clipboardStr, viewOutputAction);
        }


    }
}
