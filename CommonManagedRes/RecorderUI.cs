using System.Resources;

namespace CommonManagedRes
{
    public static class RecorderUI
    {
        private static ResourceManager _resourceManager;

        private static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager("CommonManagedRes.RecorderUI", typeof(RecorderUI).Assembly));

        public static string MicrophoneOff => ResourceManager.GetString("MicrophoneOff");
        public static string MicrophoneOn => ResourceManager.GetString("MicrophoneOn");
        public static string WebcamOff => ResourceManager.GetString("WebcamOff");
        public static string WebcamOn => ResourceManager.GetString("WebcamOn");
    }
}
