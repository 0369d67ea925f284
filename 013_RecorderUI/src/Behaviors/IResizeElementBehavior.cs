/*
 * Lets ResizeElementLogic read the mouse position and element bounds in native pixels, control
 * mouse capture, the cursor and drag notifications, and read size limits and forced ratios.
 */
using System.Windows;

namespace RecorderUI.Behaviors
{
    public interface IResizeElementBehavior
    {
        Point GetMousePostion();
        
        void CaptureMouse();
        void ReleaseMouseCapture();
        void FireDragStarted();
        void FireDragCompleted(Rect rect);
        
        /// <summary>
        /// ResizeElementLogic clamps to Max first and then to Min, so Min wins if it is larger than
        /// Max.
        /// </summary>
        int MinHeight { get; }
        int MinWidth { get; }
        int MaxHeight { get; }
        int MaxWidth { get; }
        int ResizeMargin { get; }
        bool SnapToEvenDimensions { get; }
        bool IsResizing { get; set; }
        bool CanResize { get; set; }
        Rect ElementPosition { get; set; }
        ResizeCursor CursorOverride { get; set; }
        double MinimumHorizontalDragDistance { get; }
        double MinimumVerticalDragDistance { get; }
        /// <summary>
        /// The ratios are checked as 4:3, then 1:1, then 16:9, and the first one that is true sets
        /// the ratio.
        /// </summary>
        bool Force1X1Ratio { get; }
        bool Force16X9Ratio { get; }
        bool Force4X3Ratio { get; }
        bool EnableScalingRestriction { get; }
    }
}
