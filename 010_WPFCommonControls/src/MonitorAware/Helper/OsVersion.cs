/*
 * Answers Windows version thresholds by comparing one OS version, read once when the type
 * initializes, against fixed major, minor and build numbers.
 */
namespace MonitorAware.Helper
{
    using System;

    /// <summary>OsVersion</summary>
    internal static class OsVersion
    {
        public static bool IsVistaOrNewer
        {
            get { return 6 <= _ver.Major; }
        }

        public static bool IsEightOrNewer
        {
            // Major 6 also needs minor 2 or more, and any major of 7 or higher passes whatever its
            // minor: 6.1 fails, while 6.2 and 10.0 pass.
            get { return (6 == _ver.Major && 2 <= _ver.Minor) || (7 <= _ver.Major); }
        }

        public static bool IsEightOneOrNewer
        {
            get { return (6 == _ver.Major && 3 <= _ver.Minor) || (7 <= _ver.Major); }
        }

        public static bool IsRedstoneOneOrNewer
        {
            get
            {
                var osVer2015Apr = new Version(10, 0, 14393);
                // Version compares field by field, so 10.0.14393 and later builds pass and
                // 10.0.10586 fails.
                return osVer2015Apr <= _ver;
            }
        }

        private static readonly Version _ver = Environment.OSVersion.Version;
    }
}
