/*
 * Resizes the Thumb's ancestor Window while the Thumb is dragged. Direction picks which edges
 * move. OnAttached subscribes to DragDelta and OnDetaching unsubscribes. Each DragDelta finds the
 * Window and skips the work if there is none or its ResizeMode allows no resizing. It then works
 * out new bounds in points, clamped to MinWidth and MinHeight, converts them to pixels and applies
 * them with MoveWindow.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;
using ObsaDex.Win32;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonControls.AttachedBehaviors;

/// <summary>
/// WPF Attachable Behavior to resize a Window without the title bar.
/// </summary>
/// <remarks>
/// <see cref="http://stackoverflow.com/questions/3747129/wpf-custom-window-resizing"/>
/// </remarks>
public class WindowResizer : Behavior<Thumb>
{
    private Thumb _attachedElement;

    protected override void OnAttached()
    {
        _attachedElement = AssociatedObject;

        _attachedElement.DragDelta += _attachedElement_DragDelta;
    }

    protected override void OnDetaching()
    {
        _attachedElement.DragDelta -= _attachedElement_DragDelta;
    }

    /// <summary>
    /// Handle the DragDelta event
    /// </summary>
    private void _attachedElement_DragDelta(object sender, DragDeltaEventArgs e)
    {
        // The Window is looked up again on every drag event rather than cached, so it is found
        // even if the Thumb is moved into another window.
        var window = _attachedElement.FindVisualAncestor<Window>();
        if (window == null)
            return;

        if (window.ResizeMode != ResizeMode.CanResize && window.ResizeMode != ResizeMode.CanResizeWithGrip)
            return;

        double left = window.Left,
               top = window.Top,
               width = window.Width,
               height = window.Height;

        // Vertical and horizontal changes use separate switches so that corner directions fall
        // into both. Left and Right have no case here and keep the current height.
        switch (Direction)
        {
            case Direction.TopLeft:
            case Direction.Top:
            case Direction.TopRight:
                // height - e.VerticalChange changes the height 
                height = Math.Max(window.MinHeight, window.Height - e.VerticalChange);
                // Top moves by the amount the height actually shrank, so the bottom edge stays
                // put. Example: Height 400, MinHeight 300, VerticalChange 150 gives height 300,
                // change 100, and top moves 100 rather than 150.
                double newHeightChange = window.Height - height;
                top = window.Top + newHeightChange;
                break;
            case Direction.BottomLeft:
            case Direction.Bottom:
            case Direction.BottomRight:
                height = Math.Max(window.MinHeight, window.Height + e.VerticalChange);
                break;
        }

        switch (Direction)
        {
            case Direction.TopLeft:
            case Direction.Left:
            case Direction.BottomLeft:
                width = Math.Max(window.MinWidth, window.Width - e.HorizontalChange);
                // Left moves by the clamped width change, so the right edge stays fixed even when
                // MinWidth stops the resize.
                double newWidthChange = window.Width - width;
                left = window.Left + newWidthChange;
                break;
            case Direction.TopRight:
            case Direction.Right:
            case Direction.BottomRight:
                width = Math.Max(window.MinWidth, window.Width + e.HorizontalChange);
                break;
        }

        // Convert Point to pixel values for MoveWindow
        top = ScaleUI.ConvertPointToPixelY(top);
        left = ScaleUI.ConvertPointToPixelX(left);
        width = ScaleUI.ConvertPointToPixelX(width);
        height = ScaleUI.ConvertPointToPixelY(height);
        window.MoveWindow(left, top, width, height);
    }

    public Direction Direction
    {
        get => (Direction)GetValue(DirectionProperty);
        set => SetValue(DirectionProperty, value);
    }

    /// <summary>
    /// Defaults to Top.
    /// </summary>
    public static readonly DependencyProperty DirectionProperty = DependencyProperty.Register("Direction", typeof(Direction), typeof(WindowResizer), new PropertyMetadata(Direction.Top));
}
