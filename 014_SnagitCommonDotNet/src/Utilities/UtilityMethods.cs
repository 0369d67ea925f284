using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace SnagitCommonDotNet.Utilities
{
    public static class UtilityMethods
    {
        public static void CallOnUIThread(Action action, bool callSynchronously = false)
        {
            var uiThread = Application.Current?.Dispatcher;
            if (uiThread == null || uiThread.CheckAccess())
            {
                // We're already on the UI thread (or we can't get it), so do it now
                action.Invoke();
                return;
            }
            // Do it on the UI thread
            if (callSynchronously)
            {
                uiThread.Invoke(action);
            }
            else
            {
                uiThread.BeginInvoke(action);
            }
        }

        public static BitmapSource RenderVisualAsBitmap(Visual target, double dpiX, double dpiY)
        {
            if (target == null)
            {
                return null;
            }
            var boundsRect = VisualTreeHelper.GetDescendantBounds(target);
            var bitmap = new RenderTargetBitmap((int)(boundsRect.Width * dpiX / 96.0),
                                                (int)(boundsRect.Height * dpiY / 96.0),
                                                dpiX,
                                                dpiY,
                                                PixelFormats.Pbgra32);

            var drawingVisual = new DrawingVisual();
            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                VisualBrush brush = new VisualBrush(target);
                drawingContext.DrawRectangle(brush, null, new Rect(new Point(), boundsRect.Size));
            }
            bitmap.Render(drawingVisual);
            return bitmap;
        }

        /// <summary>
        /// Get the DPI of a particular WPF Visual.
        /// This matters if you have a WPF context (Visual) mixed with WinForms.
        /// </summary>
        /// <param name="visual"></param>
        /// <returns>The DPI of the visual, or in the case of an error an empty value (0.0, 0.0) </returns>
        public static DpiValues GetDpiOfVisual(Visual visual)
        {
            PresentationSource source = PresentationSource.FromVisual(visual);
            if (source == null)
            {
                return new DpiValues();
            }
            if (source.CompositionTarget == null)
            {
                return new DpiValues();
            }
            var dpiX = 96.0 * source.CompositionTarget.TransformToDevice.M11;
            var dpiY = 96.0 * source.CompositionTarget.TransformToDevice.M22;

            return new DpiValues { DpiX = dpiX, DpiY = dpiY };
        }

        /******************************************************************************
         * The following methods are critically useful to the debugging experience of
         * Snagit's WPF.
         *****************************************************************************/
        #region Debug Asserts
        public struct DpiValues
        {
            public double DpiX;
            public double DpiY;
        }

        public static bool DontAssertFail { get; set; }

        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public static void AssertFail(string msg)
        {
            if (DontAssertFail)
            {
                return;
            }
        }

        #endregion
    }
}
