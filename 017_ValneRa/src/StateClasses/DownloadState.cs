using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using MeldaLia;

namespace ValneRa.StateClasses
{
    class DownloadState : State
    {
        protected override void DoWork()
        {
            UpdateSettingsFile(StatusValue.DownloadTimeSpanPassed, null);
            try
            {
                var folder = GetInstallerDownloadFolder();
                Directory.CreateDirectory(folder);
                var localPath = Path.Combine(folder, Path.GetFileName(ProductUpdate.DownloadUrl.LocalPath));
                using (var client = new WebClient())
                {
                    client.DownloadFile(ProductUpdate.DownloadUrl, localPath);
                }

                ProductUpdate.LocalFilePath = localPath;
                UpdateSettingsFile(StatusValue.DownloadTimeSpanDone, null);
            }
            catch (Exception e) when (e is WebException || e is IOException || e is UnauthorizedAccessException)
            {
                EventLogHelper.WriteTypeEntry(e, EventLogEntryType.Warning);
                UpdateSettingsFile(StatusValue.DownloadFailed, e.Message);
            }
        }
    }
}
