/*
 * Defines the window contract for a camera preview. PipPlacement names the fullscreen and corner
 * layouts. ICameraPreviewWindow exposes the window's size, position, native handle, drag element,
 * placement updates and mouse events, so callers can drive the window without using the concrete
 * Window class.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace RecorderUI
{
    public enum PipPlacement
    {
        /// <summary>
        /// Fullscreen is pinned to 0, so it is also the enum's default value.
        /// </summary>
        Fullscreen = 0,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }

    public interface ICameraPreviewWindow
    {
        double PipScale { get; set; }
        PipPlacement Placement { get; }
        Size AspectRatio { get; set; }
        IntPtr Handle { get; }
        double Left { get; }
        double Top { get; }
        double Width { get; set; }
        double Height { get; set; }
        double ActualWidth { get; }
        double ActualHeight { get; }
        FrameworkElement MoveDragElement { get; }

        Window GetWindow();
        void InitializeHandle(Size size);
        void Update(Rect selection, PipPlacement placement);
        void Hide();
        void Close();
        bool CaptureMouse();

        // Another layer of abstraction to separate the package from the Window class
        void ReleaseMouseCapture();
        void DragMove();
        void Show();

        event EventHandler PlacementChanged;
        event EventHandler ResizeCompleted;
        event MouseButtonEventHandler MouseUp;
        event MouseButtonEventHandler MouseDown;
        event MouseEventHandler MouseMove;
    }
}
