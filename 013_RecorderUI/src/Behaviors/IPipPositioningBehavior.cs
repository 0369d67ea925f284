/*
 * Exposes a camera preview window's picture-in-picture state (aspect ratio, selection, placement
 * and scale) and a hook for completed resizes.
 */
using System.Windows;

namespace RecorderUI.Behaviors
{
    public interface IPipPositioningBehavior
    {
        ICameraPreviewWindow Window { get; }
        Size AspectRatio { get; set; }
        bool Enabled { get; }
        Rect Selection { get;  }
        PipPlacement Placement { get; set; }
        double PipScale { get; set; }

        void OnResizeCompleted();
    }
}
