using System;
using System.Drawing;
using System.Linq;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;

namespace RecorderUI.Utilities
{
    /// <summary>
    /// Keeps an element's rectangle, in native resolution pixels, on the virtual screen.
    /// </summary>
    public class ScreenBoundsHelper
    {
        /// <summary>
        /// The smallest side, in native resolution pixels, that capture devices scaling the video accept.
        /// </summary>
        private const double MinimumScaledDimension = 128;

        private readonly IScreenRectanglesRetriever _screens;

        public ScreenBoundsHelper() : this(new ScreenRectanglesRetriever())
        {
        }

        public ScreenBoundsHelper(IScreenRectanglesRetriever screens)
        {
            _screens = screens;
        }

        public Rect FitInsideVirtualScreenPixels(Rect rect)
        {
            var bounds = _screens.GetScreensBounds().Aggregate(Rectangle.Union);
            var width = Math.Min(rect.Width, bounds.Width);
            var height = Math.Min(rect.Height, bounds.Height);
            var left = Math.Max(bounds.Left, Math.Min(rect.Left, bounds.Right - width));
            var top = Math.Max(bounds.Top, Math.Min(rect.Top, bounds.Bottom - height));
            return new Rect(left, top, width, height);
        }

        public Size EnforceScaledSizeMinimumPixels(Size size)
        {
            return new Size(Math.Max(size.Width, MinimumScaledDimension), Math.Max(size.Height, MinimumScaledDimension));
        }
    }
}
