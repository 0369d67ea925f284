using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using ValneRa.WindowsNotificationArea;
using MeldaLia;

namespace ValneRa.StateClasses
{
    class InstallState : State
    {
        private UpdaterNotificationIcon _windowsNotificationIcon;
        private ResourceManager _manager;

        public bool ForceInstall = false;

        /// <summary>
        /// In those cases when product is running, wait for the process to exit
        /// </summary>
        /// <param name="pathToExecutable"></param>
        /// <returns></returns>
        static bool WaitForProcessToExit(string pathToExecutable)
        {
            Logging.Info(String.Format(CultureInfo.InvariantCulture, "WaitForProcessToExit: {0}", pathToExecutable));
            // Give the product one minute to close.
            int seconds = 0;

            // If the running product doesn't close on its own within
            // one minute, the user will be notified that the product
            // is running and should be closed to allow the update
            // to be installed.
            bool running = ProcessHelpers.IsRunning(pathToExecutable);
            while (running && seconds < 60)
            {
                seconds++;
                Thread.Sleep(1000);
                running = ProcessHelpers.IsRunning(pathToExecutable);
            }

            Logging.Info(String.Format(CultureInfo.InvariantCulture, "InstallState: WaitForProcessToExit: Waited: {0}s, process exited? {1}", seconds, (running) ? "no" : "yes"));

            return !running;
        }


        protected override void DoWork()
        {
            var installNow = ForceInstall;
            Logging.Info(String.Format(CultureInfo.InvariantCulture, "InstallState: DoWork: force install? {0} ", ForceInstall ? "yes" : "no"));
            Logging.Info(String.Format(CultureInfo.InvariantCulture, "InstallState: DoWork: product running? {0} ", ProductSetting.IsProductRunning() ? "yes" : "no"));
            if (ProductUpdate.DownloadUrl == null)
            {
                Logging.Error("DoWork() Product.DownloadUrl = null");
                return;
            }

            if (ProductSetting.IsProductRunning())
            {
                installNow = WaitForProcessToExit(ProductSetting.ProgramExePaths.ElementAt(0));
            }

            _windowsNotificationIcon = new UpdaterNotificationIcon(ProductSetting);

            // If the product could not be closed on its own within
            // within the 1 minute timeframe, the user will be prompted
            // to close the product and the notification icon will remain
            // in the system tray (see below). The update for the product
            // cannot happen until the product is closed. Again, once the
            // product is closed and the update state is in the Install
            // state, this will not run as we just want the install to run
            // and not a repeat of what was prompted the first time.
            if (!installNow)
            {
                if (!ProductSetting.IsProductRunning())
                {
                    Logging.Info("InstallState: DoWork: Display notification icon");
                    _windowsNotificationIcon.DisplayIconandFlyOut();

                    installNow = _windowsNotificationIcon.WasClicked;
                    Logging.Info(String.Format(CultureInfo.InvariantCulture, "InstallState: DoWork: {0}", installNow ? "install selected" : "do not install"));
                }
                else
                {
                    UpdateSettingsFile(StatusValue.DownloadComplete, "Ready To Install");
                    _windowsNotificationIcon.Dispose();
                    return;
                }
            }

            if (installNow)
            {
                UpdateSettingsFile(StatusValue.InstallTimeSpanPassed, null);
                Install();
            }
            else
            {
                UpdateSettingsFile(StatusValue.DownloadComplete, "Ready To Install");
            }

            _windowsNotificationIcon.Dispose();
        }

        /// <summary>
        /// Actually doing the installing and updating the 
        /// progress bar.
        /// </summary>
        private void Install()
        {
            Logging.Info(String.Format(CultureInfo.InvariantCulture, "InstallState: Install: {0}", ProductUpdate.LocalFilePath));
            _manager = new ResourceManager("ValneRa.Languages.Resource", Assembly.GetExecutingAssembly());
            var processHandler = new ProcessHandler();
            var result = 0;

            // Notify the client that the install is in process
            _windowsNotificationIcon.DisplayBalloonText(_manager.GetString("WNA_Installing"), Int32.MaxValue, false);

            try
            {
                string startInfoPath = null;
                string arguments = String.Empty;
                switch (Path.GetExtension(ProductUpdate.LocalFilePath))
                {
                    case ".exe":
                        startInfoPath = ProductUpdate.LocalFilePath;
                        arguments = "SOLVOFEN_INSTALLEDVIAUPDATER=1 /q /norestart";
                        break;
                    case ".msi":
                        startInfoPath = "msiexec";
                        arguments = String.Format(CultureInfo.InvariantCulture, "/i \"{0}\" SOLVOFEN_INSTALLEDVIAUPDATER=1 /qn /norestart", ProductUpdate.LocalFilePath);
                        break;
                    case ".msp":
                        startInfoPath = "msiexec";
                        arguments = String.Format(CultureInfo.InvariantCulture, "/p \"{0}\" SOLVOFEN_INSTALLEDVIAUPDATER=1 /qn /norestart", ProductUpdate.LocalFilePath);
                        break;
                    default:
                        result = 999;
                        break;
                }

                if (!String.IsNullOrEmpty(startInfoPath))
                {
                    Logging.Info(String.Format(CultureInfo.InvariantCulture, "InstallState: Install: Run: {0}, Args: {1}", startInfoPath, arguments));
                    result = processHandler.OpenProcess(startInfoPath, arguments);
                }
                Logging.Info(String.Format(CultureInfo.InvariantCulture, "InstallState: Install: exitcode: {0} ", result));
            }
            catch (Exception e)
            {
                // a cancellation by the user is not treated as an error
                var win32Error = e as System.ComponentModel.Win32Exception;
                if (!(win32Error != null && win32Error.NativeErrorCode == 1223) && !e.Message.Contains("The operation was canceled by the user"))
                {
                    result = -1;
                    EventLogHelper.WriteTypeEntry(e, EventLogEntryType.Warning);
                }
                else
                {
                    result = 99;
                    Logging.Exception(e);
                }
            }

            switch (result)
            {
                case 0:
                    _windowsNotificationIcon.DisplayBalloonText(string.Format(CultureInfo.CurrentCulture, _manager.GetString("WNA_Success_BalloonText"), ProductSetting.ProductName), 30000, true);
                    UpdateSettingsFile(StatusValue.InstallComplete, null);
                    break;
                case 99:
                    UpdateSettingsFile(StatusValue.DownloadComplete, "Ready To Install");
                    break;
                case 999:
                    _windowsNotificationIcon.DisplayBalloonText(string.Format(CultureInfo.CurrentCulture, _manager.GetString("WNA_Failure_BalloonText"), ProductSetting.ProductName), 30000, true);
                    EventLogHelper.WriteTypeEntry(String.Format(CultureInfo.InvariantCulture, "Invalid Installation Media", new object[]{}), EventLogEntryType.Warning);
                    UpdateSettingsFile(StatusValue.InstallFailed, string.Format(CultureInfo.InvariantCulture, "Invalid Installation Media", new object[]{}));
                    OpenBrowserOnError(result);
                    break;
                case 3010:
                    _windowsNotificationIcon.DisplayBalloonText(string.Format(CultureInfo.CurrentCulture, _manager.GetString("WNA_Restart_BalloonText"), ProductSetting.ProductName), 30000, true);
                    UpdateSettingsFile(StatusValue.InstallComplete, null);
                    UpdaterHelpers.LaunchUpdaterRestartUtility();
                    break;
                default:
                    _windowsNotificationIcon.DisplayBalloonText(string.Format(CultureInfo.CurrentCulture, _manager.GetString("WNA_Failure_BalloonText"), ProductSetting.ProductName), 30000, true);
                    EventLogHelper.WriteTypeEntry(string.Format(CultureInfo.InvariantCulture, "Installation failed, returning {0} while trying to update {1} to {2}", result.ToString(CultureInfo.InvariantCulture), ProductSetting.ProductName, ProductUpdate.NextVersion), EventLogEntryType.Warning);
                    UpdateSettingsFile(StatusValue.InstallFailed, string.Format(CultureInfo.InvariantCulture, "Failed with {0}", result.ToString(CultureInfo.InvariantCulture)));
                    OpenBrowserOnError(result);
                    break;
            }
        }

        /// <summary>
        /// When the update is not successful, open the browser at the error page for the product
        /// </summary>
        /// <param name="errorCode"></param>
        private void OpenBrowserOnError(int errorCode)
        {
            if(_windowsNotificationIcon.WasClicked)
            {
                var url = String.Format(CultureInfo.InvariantCulture, "{0}/redirect.asp?target={1}&os={2}&lang={3}&product={4}&ver={5}&errorcode={6}",
                    "http://www.vendor.example", "tscupdatererror", "win", ProductSetting.LanguageKey, ProductSetting.ProductName.Replace(" ", "_"), ProductSetting.CurrentVersion,
                    errorCode.ToString(CultureInfo.InvariantCulture));
                Logging.Info(String.Format(CultureInfo.InvariantCulture, "InstallState: OpenBrowserOnError: Redirect: {0}", url));
                Process.Start(url);
            }
        }
    }
}
