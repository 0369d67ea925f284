using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using MeldaLia;

namespace ValneRa.WindowsNotificationArea
{
    /// <summary>
    /// The updater's tray icon: shows balloons and records whether the user clicked the icon or a balloon.
    /// </summary>
    class UpdaterNotificationIcon : IDisposable
    {
        readonly NotifyIcon _notifyIcon = new NotifyIcon();
        readonly ProductSettingViewModel _productSetting;
        bool _balloonOpen;

        public UpdaterNotificationIcon(ProductSettingViewModel productSetting)
        {
            _productSetting = productSetting;
            _notifyIcon.Icon = SystemIcons.Application;
            _notifyIcon.Text = productSetting.ProductName.Length > 63 ? productSetting.ProductName.Substring(0, 63) : productSetting.ProductName;
            _notifyIcon.Click += (sender, e) => Clicked();
            _notifyIcon.BalloonTipClicked += (sender, e) => Clicked();
            _notifyIcon.BalloonTipClosed += (sender, e) => _balloonOpen = false;
        }

        public bool WasClicked { get; private set; }

        /// <summary>
        /// Offers the downloaded update and waits for the user's click.
        /// </summary>
        public void DisplayIconandFlyOut()
        {
            var manager = new ResourceManager("ValneRa.Languages.Resource", Assembly.GetExecutingAssembly());
            DisplayBalloonText(String.Format(CultureInfo.CurrentCulture, manager.GetString("WNA_UpdateReady_BalloonText"), _productSetting.ProductName), 30000, true);
        }

        /// <summary>
        /// Shows the text for timeout ms; with waitForUser, returns when it is clicked, closed or timed out.
        /// </summary>
        public void DisplayBalloonText(string text, int timeout, bool waitForUser)
        {
            _notifyIcon.Visible = true;
            _balloonOpen = true;
            _notifyIcon.ShowBalloonTip(timeout, _productSetting.ProductName, text, ToolTipIcon.Info);

            var waited = Stopwatch.StartNew();
            while (waitForUser && _balloonOpen && waited.ElapsedMilliseconds < timeout)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        void Clicked()
        {
            WasClicked = true;
            _balloonOpen = false;
        }

        public void Dispose()
        {
            _notifyIcon.Visible = false;
            _notifyIcon.Dispose();
        }
    }
}
