using System;
using System.Windows;

namespace RecorderUI
{
    public static class PositionHelper
    {
        /// <summary>
        /// Places a picture-in-picture of the given aspect ratio, at most <paramref name="scale"/> of the selection on each side,
        /// in the selection's corner named by <paramref name="placement"/>, <paramref name="margin"/> away from its edges.
        /// </summary>
        public static Rect GetPosition(Rect selection, PipPlacement placement, double scale, Size aspect, double margin)
        {
            if (placement == PipPlacement.Fullscreen)
            {
                return selection;
            }

            var width = Math.Min(selection.Width * scale, selection.Height * scale * aspect.Width / aspect.Height);
            var height = width * aspect.Height / aspect.Width;

            var left = placement == PipPlacement.TopLeft || placement == PipPlacement.BottomLeft
                ? selection.Left + margin
                : selection.Right - margin - width;
            var top = placement == PipPlacement.TopLeft || placement == PipPlacement.TopRight
                ? selection.Top + margin
                : selection.Bottom - margin - height;

            return new Rect(left, top, width, height);
        }
    }
}
