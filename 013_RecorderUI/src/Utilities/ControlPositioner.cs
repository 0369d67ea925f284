using System;
using System.Drawing;
using System.Linq;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;

namespace RecorderUI.Utilities
{
    /// <summary>
    /// Places a control (the HUD) next to a selection, in native resolution pixels: centred below the selection, else above it,
    /// else inside its bottom edge, always within the working area of the selection's screen.
    /// </summary>
    public class ControlPositioner
    {
        private readonly IScreenRectanglesRetriever _screens;
        private readonly IDPIChecker _dpiChecker;

        public ControlPositioner(IScreenRectanglesRetriever screens, IDPIChecker dpiChecker)
        {
            _screens = screens;
            _dpiChecker = dpiChecker;
        }

        /// <param name="selection">the selection in pixels</param>
        /// <param name="controlSize">the control's size in points; it is scaled by the DPI of the selection's monitor</param>
        /// <param name="gap">distance in pixels between the selection and the control</param>
        /// <param name="mustMinimize">true when the control fits neither outside nor inside the selection and may be minimized</param>
        /// <param name="isMinimizable">whether the control has a smaller form</param>
        public Point GetIdealPosition(Rect selection, Size controlSize, double gap, out bool mustMinimize, bool isMinimizable)
        {
            var dpi = _dpiChecker.GetDpiFromRect(selection);
            var size = new Size(controlSize.Width * dpi.X / 96d, controlSize.Height * dpi.Y / 96d);

            var position = Place(selection, size, gap, out bool fitsOutside);
            mustMinimize = isMinimizable && !fitsOutside && (size.Width > selection.Width || size.Height > selection.Height);
            return position;
        }

        /// <param name="selection">the selection in pixels</param>
        /// <param name="controlSize">the minimized control's size in pixels</param>
        public Point GetMinimizedPosition(Rect selection, Size controlSize)
        {
            return Place(selection, controlSize, 0d, out _);
        }

        private Point Place(Rect selection, Size size, double gap, out bool fitsOutside)
        {
            var area = GetWorkingArea(selection);
            var x = Math.Max(area.Left, Math.Min(selection.Left + (selection.Width - size.Width) / 2, area.Right - size.Width));

            fitsOutside = true;
            if (selection.Bottom + gap + size.Height <= area.Bottom)
            {
                return new Point(x, selection.Bottom + gap);
            }

            if (selection.Top - gap - size.Height >= area.Top)
            {
                return new Point(x, selection.Top - gap - size.Height);
            }

            fitsOutside = false;
            var y = Math.Max(area.Top, Math.Min(selection.Bottom, area.Bottom) - gap - size.Height);
            return new Point(x, y);
        }

        private Rectangle GetWorkingArea(Rect selection)
        {
            var center = new System.Drawing.Point((int)(selection.Left + selection.Width / 2), (int)(selection.Top + selection.Height / 2));
            var area = _screens.GetScreensWorkingAreas().FirstOrDefault(a => a.Contains(center));
            return area.IsEmpty ? _screens.GetPrimaryScreenRectangle() : area;
        }
    }
}
