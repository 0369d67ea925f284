// Stand-in for the WpfAnimatedGif package (not served): only the animation controller lookup and GotoFrame its callers use.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WpfAnimatedGif
{
    public static class ImageBehavior
    {
        private static readonly ConditionalWeakTable<Image, ImageAnimationController> Controllers = new ConditionalWeakTable<Image, ImageAnimationController>();

        public static ImageAnimationController GetAnimationController(Image imageControl)
        {
            return Controllers.GetValue(imageControl, image => new ImageAnimationController(image));
        }
    }

    public class ImageAnimationController
    {
        private readonly Image _image;
        private readonly List<BitmapSource> _frames;

        internal ImageAnimationController(Image image)
        {
            _image = image;
            _frames = GetFrames(image.Source).ToList();
        }

        public void GotoFrame(int index)
        {
            if (index >= 0 && index < _frames.Count)
            {
                _image.Source = _frames[index];
            }
        }

        private static IEnumerable<BitmapSource> GetFrames(ImageSource source)
        {
            var uri = (source as BitmapImage)?.UriSource ?? (source as BitmapFrame)?.Decoder?.Frames.FirstOrDefault()?.BaseUri;
            if (uri != null)
            {
                return BitmapDecoder.Create(uri, BitmapCreateOptions.None, BitmapCacheOption.OnLoad).Frames;
            }

            return source is BitmapSource bitmap ? new[] { bitmap } : new BitmapSource[0];
        }
    }
}
