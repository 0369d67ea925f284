// Stand-in for the crash-report service library (not served): keeps the settings it is given and sends nothing.
using System;
using System.Windows.Media.Imaging;

namespace CrashReporting
{
    public interface ICrashReporter
    {
        void Initialize();

        void Cleanup();

        void GetCrashFeedback(ref bool sendCrash, ref string comments, ref string name, ref string email);
    }

    public class CrashReporterParameters
    {
        public IntPtr ProductIcon { get; set; }

        public BitmapSource ProductBitmap { get; set; }

        public string CachedCrashDataPath { get; set; }

        public bool SendCrashLater { get; set; }

        public string SubmissionToken { get; set; }

        public string ProductName { get; set; }

        public string PrivacyPolicyUrl { get; set; }

        public string ContactSupportUrl { get; set; }
    }

    public class CrashReporterFactory
    {
        public ICrashReporter Create(CrashReporterParameters parameters)
        {
            return new LocalCrashReporter(parameters);
        }

        private sealed class LocalCrashReporter : ICrashReporter
        {
            private readonly CrashReporterParameters _parameters;
            private bool _initialized;

            public LocalCrashReporter(CrashReporterParameters parameters)
            {
                _parameters = parameters;
            }

            public void Initialize()
            {
                _initialized = true;
            }

            public void Cleanup()
            {
                _initialized = false;
            }

            public void GetCrashFeedback(ref bool sendCrash, ref string comments, ref string name, ref string email)
            {
                sendCrash = _initialized && _parameters.SendCrashLater && sendCrash;
            }
        }
    }
}
