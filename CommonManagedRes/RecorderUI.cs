using System.Globalization;
using System.Resources;

namespace CommonManagedRes
{
    public static class RecorderUI
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager("CommonManagedRes.RecorderUI", typeof(RecorderUI).Assembly));

        public static CultureInfo Culture { get; set; }

        public static string MicrophoneOff => ResourceManager.GetString("MicrophoneOff", Culture);
        public static string MicrophoneOn => ResourceManager.GetString("MicrophoneOn", Culture);
        public static string WebcamOff => ResourceManager.GetString("WebcamOff", Culture);
        public static string WebcamOn => ResourceManager.GetString("WebcamOn", Culture);
    }
}
