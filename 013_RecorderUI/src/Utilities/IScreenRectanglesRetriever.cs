using System.Collections.Generic;
using System.Drawing;

namespace RecorderUI.Utilities
{
    /// <summary>
    /// Interface used by client code to get various rectangles representing the size of the user's environment's screens in native resolution pixels.
    /// 
    /// <para>
    /// (Until a release of .NET containing DPI Awareness or <see cref="System.Windows.SystemParameters.VirtualScreenTop"/>, 
    /// we have to programmatically determine the value of these "virtual screen" metrics for ourselves, since Windows isn't context
    /// aware and doesn't make all of its metric APIs perform scaling for us.)
    /// </para>
    /// </summary>
    public interface IScreenRectanglesRetriever
    {
        /// <summary>
        /// The rectangle associated with the primary screen's bounds in native resolution pixels.
        /// </summary>
        /// <returns>A recangle with its top-left based at (0,0).</returns>
        Rectangle GetPrimaryScreenRectangle();

        /// <summary>
        /// The rectangles associated with all of the virtual desktop's screens, in native resolution pixels.
        /// </summary>
        IEnumerable<Rectangle> GetScreensBounds();

        /// <summary>
        /// The rectangles associated with the "working area" of all of the user's screens, excluding taskbar real estate.
        /// </summary>
        IEnumerable<Rectangle> GetScreensWorkingAreas();
    }
}
