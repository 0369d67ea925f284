namespace SnagitCommonDotNet.VideoFromImages
{
    public enum VideoFromImagesStates
    {
        Off,
        On
    }

    public enum VideoFromImagesPosition
    {
        First,
        Middle,
        Last,
        Only
    }

    public interface IVideoFromImagesInterop
    {
        void OnCurrentStateChanged(VideoFromImagesStates state);

        void OnCurrentImageChanged(VideoFromImagesPosition pos);
    }
}
