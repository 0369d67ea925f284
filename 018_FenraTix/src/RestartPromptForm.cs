/*
 * Shows a localized restart prompt and keeps it alive until the user either restarts or picks
 * "never". The constructor fills the labels and the reminder list from resources, adds a tray icon
 * with a restart menu item, and wires the list's change handler. Two flags record the user's final
 * choice, and the FormClosing handler cancels every close other than a Windows session end until
 * one of them is set. Postponing
 * hides the form while a worker thread watches the clock, then shows the form again on the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Management;
using System.Threading;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.IO;

namespace FenraTix
{
    public partial class RestartPromptForm : Form
    {
        /// <summary>
        /// Positions in RemindMeInComboBox, so they must follow the order in which the constructor
        /// adds the three items.
        /// </summary>
        private const int TimeIndex_1Hour = 0;
        private const int TimeIndex_4Hours = 1;
        private const int TimeIndex_Never = 2;
        private NotifyIcon trayIcon;
        private ContextMenu contextMenu;
        /// <summary>
        /// Set by ExecuteRestart and ExecuteNeverRestart; while both are false, RestartPromptForm_FormClosing
        /// cancels every close except one caused by Windows shutting down or logging off.
        /// </summary>
        private bool restarting;
        private bool neverRestart;

        public RestartPromptForm()
        {
            InitializeComponent();

            // Localization
            ResourceManager resMan = new ResourceManager("FenraTix.Languages.Resources", Assembly.GetExecutingAssembly());
            this.Text = resMan.GetString("WindowTitleText", CultureInfo.CurrentUICulture);
            RestartComputerHeaderLabel.Text = resMan.GetString("RestartComputerHeaderText",
                CultureInfo.CurrentUICulture);
            RestartExplanationLabel.Text = resMan.GetString("RestartExplanationText", CultureInfo.CurrentUICulture);
            RemindMeInLabel.Text = resMan.GetString("RemindMeInText", CultureInfo.CurrentUICulture);
            RemindMeInComboBox.Items.Add(resMan.GetString("Time1HourText",
                CultureInfo.CurrentUICulture));
            RemindMeInComboBox.Items.Add(resMan.GetString("Time4HoursText",
                CultureInfo.CurrentUICulture));
            RemindMeInComboBox.Items.Add(resMan.GetString("TimeNeverText",
                CultureInfo.CurrentUICulture));
            this.RemindMeInComboBox.SelectedValueChanged += new System.EventHandler(this.RemindMeInComboBox_SelectedValueChanged);
            RemindMeInComboBox.SelectedIndex = TimeIndex_1Hour;
            RemindMeInComboBox.Text = resMan.GetString("Time1HourText", CultureInfo.CurrentUICulture);
            RestartNowButton.Text = resMan.GetString("RestartNowButton", CultureInfo.CurrentUICulture);
            PostponeButton.Text = resMan.GetString("PostponeButton", CultureInfo.CurrentUICulture);

            // Tray icon
            trayIcon = new NotifyIcon();
            contextMenu = new ContextMenu();

            // This overload takes no culture, so the resource manager uses the current UI culture,
            // as the calls above do.
            trayIcon.Text = resMan.GetString("WindowTitleText");
            string exePath = Assembly.GetExecutingAssembly().Location;
            // The exe's folder; the icon file must be in that folder.
            exePath = Path.GetDirectoryName(exePath);
            trayIcon.Icon = new Icon(Path.Combine(exePath, "SOLVOFENIcon.ico"));
            trayIcon.Visible = true;

            this.contextMenu.MenuItems.Add(resMan.GetString("RestartNowButton"));
            // Index 0 is the single item added on the line above.
            contextMenu.MenuItems[0].Click += RestartNowContextMenu_Click;
            trayIcon.ContextMenu = contextMenu;
        }

        private void RestartPromptForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!restarting && !neverRestart && e.CloseReason != CloseReason.WindowsShutDown)
            {
                e.Cancel = true;
            }
        }

        private void ExecuteRestart()
        {
            // Set before anything else so that the Close call which follows in
            // RestartNowButton_Click is not cancelled.
            restarting = true;
            if (trayIcon != null)
            {
                trayIcon.Dispose();
            }

            ManagementClass mc = new ManagementClass("Win32_OperatingSystem");
            mc.Get();

            //We want to restart
            mc.Scope.Options.EnablePrivileges = true;
            ManagementBaseObject mboShutdownParams = mc.GetMethodParameters("Win32Shutdown");

            // Reboot flag = 2
            mboShutdownParams["Flags"] = "2";
            mboShutdownParams["Reserved"] = "0";
            // Win32Shutdown is invoked on every instance returned, using the same parameter object
            // each time.
            foreach (ManagementObject manObj in mc.GetInstances())
            {
                manObj.InvokeMethod("Win32Shutdown", mboShutdownParams, null);
            }
        }

        private void ExecuteNeverRestart()
        {
            neverRestart = true;
            if (trayIcon != null)
            {
                trayIcon.Dispose();
            }
        }

        private void RestartNowContextMenu_Click(object sender, EventArgs e)
        {
            // Restarts without closing the form; the restarting flag set inside still allows a
            // later close.
            ExecuteRestart();
        }

        private void RestartNowButton_Click(object sender, EventArgs e)
        {
            ExecuteRestart();
            this.Close();
        }

        private void PostponeButton_Click(object sender, EventArgs e)
        {
            // Captured by the worker thread's lambda; only that thread writes it, and the loop
            // stops once it is true.
            bool timeHasLapsed = false;
            DateTime startTime = DateTime.Now;

            TimeSpan timeToWait;
            if (RemindMeInComboBox.SelectedIndex == TimeIndex_1Hour)
            {
                timeToWait = new TimeSpan(1, 0, 0);
            }
            else if (this.RemindMeInComboBox.SelectedIndex == TimeIndex_4Hours)
            {
                timeToWait = new TimeSpan(4, 0, 0);
            }
            else if (this.RemindMeInComboBox.SelectedIndex == TimeIndex_Never)
            {
                ExecuteNeverRestart();
                this.Close();
                return;
            }
            else
            {
                // Reached when nothing is selected (index -1), which falls back to one hour.
                timeToWait = new TimeSpan(1, 0, 0);
            }


            // Hides rather than closes, so the form and its tray icon stay alive while the timer
            // runs.
            this.Hide();
            DateTime currentTime = DateTime.Now;

            // Checks the clock every 50 ms against the start time, so with one hour chosen the
            // loop ends at the first check made at least 60 minutes after the click.
            var t = new Thread(() =>
            {
                while (!timeHasLapsed)
                {
                    Thread.Sleep(50);
                    currentTime = DateTime.Now;
                    if (currentTime - startTime >= timeToWait)
                    {
                        timeHasLapsed = true;
                    }
                }

                // Show must run on the thread that created the form, so the call is queued onto it
                // rather than made from the worker.
                this.BeginInvoke(new ShowWindowDelegate(this.ShowWindow));
            });

            t.Start();
        }

        public delegate void ShowWindowDelegate();
        public void ShowWindow()
        {
            this.Show();
        }

        /// <summary>
        /// Choosing "never" turns Postpone into a close button and disables Restart; any other
        /// index, including -1, restores both.
        /// </summary>
        private void RemindMeInComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            ResourceManager resMan = new ResourceManager("FenraTix.Languages.Resources", Assembly.GetExecutingAssembly());
            switch (RemindMeInComboBox.SelectedIndex)
            {
                case TimeIndex_1Hour:
                case TimeIndex_4Hours:
                default:
                    PostponeButton.Text = resMan.GetString("PostponeButton", CultureInfo.CurrentUICulture);
                    RestartNowButton.Enabled = true;
                    break;
                case TimeIndex_Never:
                    PostponeButton.Text = resMan.GetString("CloseButton", CultureInfo.CurrentUICulture);
                    RestartNowButton.Enabled = false;
                    break;
            }
        }
    }
}
