internal static class CrashReporterConstants
{
    public const string BACKTRACE_TOKEN = "YOUR_BACKTRACE_TOKEN";
}
