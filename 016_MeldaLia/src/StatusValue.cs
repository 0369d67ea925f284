namespace MeldaLia
{
    /// <summary>
    /// Four values per state (TimeSpan, TimeSpanPassed, Done, Failed): the updater takes status % 4
    /// for the action and adds 2 to move from Done to the next state.
    /// </summary>
    public enum StatusValue
    {
        CheckingTimeSpan,
        CheckingTimeSpanPassed,
        CheckingTimeSpanDone,
        CheckingFailed,
        DownloadTimeSpan,
        DownloadTimeSpanPassed,
        DownloadTimeSpanDone,
        DownloadFailed,
        VerifyTimeSpan,
        VerifyTimeSpanPassed,
        VerifyTimeSpanDone,
        VerifyFailed,
        DownloadComplete,
        InstallTimeSpanPassed,
        InstallComplete,
        InstallFailed,
        Idle
    }

    public enum XmlType
    {
        ProductUpdate,
        ProductSetting
    }
}
