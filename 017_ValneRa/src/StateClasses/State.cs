/*
 * Base class for the update steps. StateManager assigns both view models and then calls
 * DoCorrectActionForCurrentState. That method runs the subclass's DoWork, or the shared completion
 * or failure handling, depending on the current status. Status changes made here go through
 * UpdateSettingsFile, which saves the view model. A non-empty message written there is what ends
 * StateManager's loop.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using MeldaLia;

namespace ValneRa.StateClasses
{
    abstract class State
    {
        public ProductUpdateViewModel ProductUpdate { protected get; set; }
        public ProductSettingViewModel ProductSetting { protected get; set; }

        public string GetInstallerDownloadFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\ObsaDex\Updater\Installers";
        }

        public void DoCorrectActionForCurrentState()
        {
            // With four statuses per step, the remainder picks the slot: 0 and 1 run the step's
            // work, 2 its completion and 3 its failure. For example, a status value of 7 gives 3
            // and runs HandleFailed.
            var state = (int)ProductUpdate.CurrentStatus % 4; //Each state has 4 values.  This changes the state value to 0, 1, 2 or 3.
            Logging.Info("DoCorrectActionForCurrentState: State=" + state.ToString(CultureInfo.InvariantCulture));
            switch (state)
            {
                case 0:
                    DoWork();
                    break;
                case 1:
                    DoWork();
                    break;
                case 2:
                    HandleComplete();
                    break;
                case 3:
                    HandleFailed();
                    break;
            }
        }

        protected abstract void DoWork();

        /// <summary>
        /// Moving two values forward takes a status with remainder 2 to remainder 0 of the next
        /// group of four; for example, 6 becomes 8. Only the two branches below save and set a
        /// message, which stops the loop. Otherwise, the advanced status is picked up on the next
        /// pass.
        /// </summary>
        internal virtual void HandleComplete()
        {
            var previousStatus = ProductUpdate.CurrentStatus;
            ProductUpdate.CurrentStatus += 2;

            if (previousStatus == StatusValue.VerifyTimeSpanDone && ProductSetting.IsProductRunning())
            {
                UpdateSettingsFile(ProductUpdate.CurrentStatus, "Ready To Install");
            }
            else if (previousStatus == StatusValue.InstallComplete)
            {
                Logging.Info(String.Format(CultureInfo.InvariantCulture, "HandleComplete: InstallComplete: Current: {0}, Next: {1}", ProductSetting.CurrentVersion, ProductUpdate.NextVersion));
                UpdateSettingsFile(ProductUpdate.CurrentStatus, "Installed");

                Logging.Info(String.Format(CultureInfo.InvariantCulture, "RestartProductAfterUpdate: {0}", ProductSetting.RestartProductAfterUpdate));
                // The configured program runs only when a path is set, and it starts directly
                // rather than through the shell.
                if (!String.IsNullOrEmpty(ProductSetting.RestartProductAfterUpdate))
                {
                    using (var p = new Process())
                    {
                        var ps = new ProcessStartInfo(ProductSetting.RestartProductAfterUpdate)
                        {
                            CreateNoWindow = false,
                            UseShellExecute = false
                        };

                        p.StartInfo = ps;
                        bool started = p.Start();
                        if (!started)
                        {
                            Logging.Error(String.Format(CultureInfo.InvariantCulture, "{0} did not start. Exit code={1}", ProductSetting.ProductName, p.ExitCode));
                        }
                    }
                }
            }

            ProductUpdate.RetryCount = 0;
        }

        /// <summary>
        /// Removes the downloaded file if it exists, resets the status to Idle while keeping the
        /// current message, and counts one more retry.
        /// </summary>
        internal void HandleFailed()
        {
            if (ProductUpdate.LocalFilePath != null && File.Exists(ProductUpdate.LocalFilePath))
            {
                File.Delete(ProductUpdate.LocalFilePath);
            }

            UpdateSettingsFile(StatusValue.Idle, null);
            ProductUpdate.RetryCount += 1;
        }
        
        [Localizable(false)]
        protected void UpdateSettingsFile(StatusValue status, string message)
        {
            Logging.Info(String.Format(CultureInfo.InvariantCulture, "UpdateSettingsFile: status: {0}; message: {1}", status, message));
            ProductUpdate.CurrentStatus = status;

            if (!String.IsNullOrEmpty(message))
            {
                ProductUpdate.Message = message;
            }

            ProductUpdate.SaveToSettingsFile();
        }
    }
}
