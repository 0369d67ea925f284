using System;
using System.Diagnostics;
using MeldaLia;
using ValneRa.Server;

namespace ValneRa.StateClasses
{
    class CheckingState : State
    {
        /// <summary>
        /// Asks the update server for the product's next version; ends the run when there is none to download.
        /// </summary>
        protected override void DoWork()
        {
            UpdateSettingsFile(StatusValue.CheckingTimeSpanPassed, null);
            try
            {
                var updateData = UpdateServerFactory.GetUpdateServer().GetUpdates(ProductSetting, Environment.OSVersion.Version, Environment.Version);
                if (updateData == null)
                {
                    UpdateSettingsFile(StatusValue.Idle, "Up To Date");
                    return;
                }

                ProductUpdate.NextVersion = updateData.NextVersion;
                ProductUpdate.DownloadLinkString = updateData.DownloadLink;
                ProductUpdate.InfoLinkString = updateData.InfoLink;
                ProductUpdate.FileHashCode = updateData.FileHashCode;

                if (ProductUpdate.NextVersionAlreadyInstalled())
                {
                    UpdateSettingsFile(StatusValue.Idle, "Up To Date");
                }
                else if (ProductUpdate.DownloadUrl == null)
                {
                    UpdateSettingsFile(StatusValue.Idle, "New Version Available");
                }
                else
                {
                    UpdateSettingsFile(StatusValue.CheckingTimeSpanDone, null);
                }
            }
            catch (Exception e)
            {
                EventLogHelper.WriteTypeEntry(e, EventLogEntryType.Warning);
                UpdateSettingsFile(StatusValue.CheckingFailed, e.Message);
            }
        }
    }
}
