using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using ObsaDex.WinForms;
using Point = System.Windows.Point;
using ObsaDexUser32Interop = ObsaDex.Win32.User32;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonControls.AttachedBehaviors;

/// <summary>
/// WPF Attachable Behavior to move a Window without the title bar. Includes double click to maximize if ToggleMaximizedOnDoubleClick is set to true.
/// </summary>
/// <remarks>
/// Created from the code on this stack overflow page. Modified to handle double click.  http://stackoverflow.com/questions/3747129/wpf-custom-window-resizing
/// </remarks>
public class WindowMover : Behavior<FrameworkElement>
{
    private FrameworkElement _attachedElement;
    private Window _window;
    private Point _mouseDownPosition;
    private bool _windowMoveStarted;

    protected override void OnAttached()
    {
        _attachedElement = AssociatedObject;
        _attachedElement.Loaded += AttachedElement_Loaded;
        // Need to use preview events b/c the combo boxes will capture the focus going to/from context menus from the tray icon
        _attachedElement.PreviewMouseLeftButtonDown += AttachedElement_PreviewMouseLeftButtonDown;
        _attachedElement.PreviewMouseLeftButtonUp += AttachedElement_PreviewMouseLeftButtonUp;

        _attachedElement.MouseMove += AttachedElement_MouseMove;
    }

    protected override void OnDetaching()
    {
        _attachedElement.Loaded -= AttachedElement_Loaded;
        _attachedElement.PreviewMouseLeftButtonDown -= AttachedElement_PreviewMouseLeftButtonDown;
        _attachedElement.PreviewMouseLeftButtonUp -= AttachedElement_PreviewMouseLeftButtonUp;
        _attachedElement.MouseMove -= AttachedElement_MouseMove;
    }

    private void AttachedElement_Loaded(object sender, RoutedEventArgs e)
    {
        _window = _attachedElement.FindVisualAncestor<Window>();
    }

    public bool ToggleMaximizedOnDoubleClick
    {
        get => (bool)GetValue(ToggleMaximizedOnDoubleClickProperty);
        set => SetValue(ToggleMaximizedOnDoubleClickProperty, value);
    }

    public static readonly DependencyProperty ToggleMaximizedOnDoubleClickProperty = DependencyProperty.Register("ToggleMaximizedOnDoubleClick", typeof(bool), typeof(WindowMover), new PropertyMetadata(true));

    /// <summary>
    /// Command to capture when WindowMover event ended
    /// </summary>
    public ICommand DragMoveCompletedCommand
    {
        get => (ICommand)GetValue(DragMoveCompletedCommandProperty);
        set => SetValue(DragMoveCompletedCommandProperty, value);
    }

    /// <summary>
    /// Command to capture when WindowMover event ended
    /// </summary>
    public static readonly DependencyProperty DragMoveCompletedCommandProperty = DependencyProperty.Register("DragMoveCompletedCommand", typeof(ICommand), typeof(WindowMover), new PropertyMetadata(null));

    private void AttachedElement_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (_window == null)
            return;

        _mouseDownPosition = ObsaDex.Win32.MouseUtils.GetMousePosition();
        _windowMoveStarted = true;

        if (_window.WindowState == WindowState.Normal)
        {
            _window.DragMove();
            DragMoveCompletedCommand?.Execute(null);
        }

        if (e.ClickCount == 2 && ToggleMaximizedOnDoubleClick)
        {
            var currentResizeMode = _window.ResizeMode;
            if (currentResizeMode == ResizeMode.CanResize || currentResizeMode == ResizeMode.CanResizeWithGrip)
                _window.ToggleMaximized();
        }
    }

    private void AttachedElement_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        _windowMoveStarted = false;
    }

    private void AttachedElement_MouseMove(object sender, MouseEventArgs e)
    {
        if (_window == null || !_windowMoveStarted)
            return;
        if (Mouse.LeftButton != MouseButtonState.Pressed)
            return;

        // Check maximized state after state changing logic in event handlers
        if (_window.WindowState != WindowState.Maximized)
            return;

        // Check the mouse moved some, because double clicks have been known to trigger MouseMove with no change in the mouse location
        var mousePosition = ObsaDex.Win32.MouseUtils.GetMousePosition();
        if (mousePosition.Y - _mouseDownPosition.Y < 5)
            return;

        // Adjust for DPI in case we are using a DPI other than 100%, this is required because the ActualHeight and ActualWidth return DDUs
        var handle = new System.Windows.Interop.WindowInteropHelper(_window).Handle;
        var dpi = ObsaDex.DPI.DPIPerMonitorAPI.GetDpiForWindow(handle);
        double scaleFactor = dpi == 0 ? 1.0 : dpi / 96.0;

        var currentScreenBounds = ScreenHelper.ScreenBoundsFromPoint(mousePosition);
        
        // Calc the start positions of the Window, so it is relative to the mouse when we move it
        // Calculate the percentage that the mouse is from the left edge of the maximized window
        double maximizedWindowWidthInPixels = Math.Max(_window.MinWidth, _window.RestoreBounds.Width) * scaleFactor;
        double maximizedWindowHeightInPixels = Math.Max(_window.MinHeight, _window.RestoreBounds.Height) * scaleFactor;

        // calcMouse is position relative to the window, then multiply by maximized window width to get desired left position relative to the new window in pixels
        var calcMouse = new ObsaDex.Win32.POINT((int)mousePosition.X, (int)mousePosition.Y);
        ObsaDexUser32Interop.ScreenToClient(handle, ref calcMouse);

        // Calculate percentage from left of window, and then calculate where we want the left position of the restored window to be
        double mouseXPercent = calcMouse.x / currentScreenBounds.Width;
        double desiredLeftPosition = maximizedWindowWidthInPixels * mouseXPercent;

        // Calculate percentage from top of window, and then calculate where we want the top position of the restored window to be
        double mouseYPercent = calcMouse.y / currentScreenBounds.Height;
        double desiredTopPosition = maximizedWindowHeightInPixels * mouseYPercent;

        // Calculate the window top left location in screen co-ordinates then convert to pixels to pass to MoveWindow
        double newWindowLeft = calcMouse.x - desiredLeftPosition;
        double newWindowTop = calcMouse.y - desiredTopPosition;
        var newTopLeft = new ObsaDex.Win32.POINT((int)newWindowLeft, (int)newWindowTop);
        ObsaDexUser32Interop.ClientToScreen(handle, ref newTopLeft);

        _window.WindowState = WindowState.Normal;
        _window.MoveWindow(newTopLeft.x, newTopLeft.y, maximizedWindowWidthInPixels, maximizedWindowHeightInPixels);
        _window.DragMove();
    }
}
