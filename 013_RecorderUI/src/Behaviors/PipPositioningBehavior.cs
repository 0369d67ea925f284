/*
 * Places a camera preview window in one corner of a selection rectangle, or over all of it, and
 * lets the user drag it between corners or resize it by its edges. PipPositioningBehavior holds
 * the bindable settings and hands the work to PipPositioningImpl, which reads them back through
 * IPipPositioningBehavior. A press on the move element snaps the window to the nearest corner. A
 * press elsewhere starts a resize that turns cursor movement into PipScale changes until release.
 * Both paths end in ApplyPlacement, which clamps the scale, computes a rectangle and sizes the
 * window for the monitor's DPI.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using WPFCommonControls.ExtensionMethods;

namespace RecorderUI.Behaviors
{
    public class PipPositioningBehavior : Behavior<CameraPreviewWindow>, IPipPositioningBehavior
    {
        public static readonly DependencyProperty EnabledProperty = DependencyProperty.Register("Enabled", typeof(bool), typeof(PipPositioningBehavior), new PropertyMetadata(true));

        public static readonly DependencyProperty SelectionProperty = DependencyProperty.Register("Selection", typeof(Rect), typeof(PipPositioningBehavior), new PropertyMetadata(Rect.Empty));

        /// <summary>
        /// Changing Placement reapplies the position through OnPipPlacementChanged, but only once a
        /// window is attached.
        /// </summary>
        public static readonly DependencyProperty PlacementProperty = DependencyProperty.Register("Placement", typeof(PipPlacement), typeof(PipPositioningBehavior), new PropertyMetadata(PipPlacement.BottomRight, PipPlacementChanged));

        /// <summary>
        /// The fraction of the selection used by the preview. ApplyPlacement clamps it to between
        /// 0.1 and 0.5 and writes the clamped value back.
        /// </summary>
        public static readonly DependencyProperty PipScaleProperty = DependencyProperty.Register("PipScale", typeof(double), typeof(PipPositioningBehavior), new PropertyMetadata(0.25));

        private readonly PipPositioningImpl _positioner;

        public ICameraPreviewWindow Window => AssociatedObject;

        /// <summary>
        /// Raised after a drag-and-snap, on every mouse release, and on presses that start neither
        /// a move nor a resize.
        /// </summary>
        public void OnResizeCompleted()
        {
            ResizeCompleted?.Invoke(this, EventArgs.Empty);
        }

        public bool Enabled { get => (bool)GetValue(EnabledProperty); set => SetValue(EnabledProperty, value); }

        public Rect Selection { get => (Rect)GetValue(SelectionProperty); set => SetValue(SelectionProperty, value); }

        public PipPlacement Placement { get => (PipPlacement)GetValue(PlacementProperty); set => SetValue(PlacementProperty, value); }

        private static void PipPlacementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as PipPositioningBehavior)?.OnPipPlacementChanged();
        }

        public event EventHandler ResizeCompleted;

        public double PipScale { get => (double)GetValue(PipScaleProperty); set => SetValue(PipScaleProperty, value); }

        public Size AspectRatio { get; set; } = new Size(4, 3);

        public PipPositioningBehavior()
        {
            _positioner = new PipPositioningImpl(this, new DpiCheckerWrapper(), new ScreenProvider());
        }

        public void ApplyPlacement()
        {
            _positioner.ApplyPlacement();
        }

        protected override void OnAttached()
        {
            _positioner.OnAttached();
        }

        protected override void OnDetaching()
        {
            _positioner.OnDetaching();
        }

        private void OnPipPlacementChanged()
        {
            if (AssociatedObject != null)
                _positioner.ApplyPlacement();
        }
    }

    public class PipPositioningImpl
    {
        #region Declarations
        private readonly IPipPositioningBehavior _behavior;
        private readonly IDPIChecker _dpiChecker;
        private readonly IScreenProvider _screenProvider;
        /// <summary>
        /// True between a press off the move element and the next release. MouseMove only resizes
        /// while it is set.
        /// </summary>
        private bool _resizing;
        /// <summary>
        /// The cursor position in screen pixels at the previous move, so each move adds only the
        /// distance covered since then.
        /// </summary>
        private System.Drawing.Point _lastMouse;
        private Point _dragScale;
        private readonly double _resizeMargin = 12;
        #endregion
        private Rect Selection => _behavior.Selection;

        public PipPositioningImpl(IPipPositioningBehavior behavior, IDPIChecker dpiChecker, IScreenProvider screenProvider)
        {
            _behavior = behavior;
            _dpiChecker = dpiChecker;
            _screenProvider = screenProvider;
        }

        public void OnAttached()
        {
            _behavior.Window.MouseDown += AssociatedObject_MouseDown;
            _behavior.Window.MouseUp += AssociatedObject_MouseUp;
            _behavior.Window.MouseMove += AssociatedObject_MouseMove;
        }

        public void OnDetaching()
        {
            _behavior.Window.MouseDown -= AssociatedObject_MouseDown;
            _behavior.Window.MouseUp -= AssociatedObject_MouseUp;
            _behavior.Window.MouseMove -= AssociatedObject_MouseMove;
        }

        private void AssociatedObject_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A press that is not a left press, or that comes while disabled or in fullscreen,
            // only reports completion.
            if (e.LeftButton != MouseButtonState.Pressed || !_behavior.Enabled || _behavior.Placement == PipPlacement.Fullscreen)
            {
                _behavior.OnResizeCompleted();
                return;
            }

            // A press anywhere except the move element starts a resize, even outside the edge
            // bands. There the drag scale is zero on both axes, so moving the mouse changes
            // nothing.
            if (e.OriginalSource != _behavior.Window.MoveDragElement)
            {
                _dragScale = GetDragScale();
                _resizing = true;
                _lastMouse = System.Windows.Forms.Cursor.Position;
                _behavior.Window.CaptureMouse();
            }
            else
            {
                // The placement is applied once DragMove returns. When SnapToNearestPosition
                // changes Placement, the property callback applies it too. The explicit call below
                // covers the case where the corner is unchanged and no callback runs.
                _behavior.Window.DragMove();
                SnapToNearestPosition();
                ApplyPlacement();
                _behavior.OnResizeCompleted();
            }
        }

        private void AssociatedObject_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_resizing)
            {
                return;
            }

            System.Drawing.Point currentMouse = System.Windows.Forms.Cursor.Position;
            Point delta = new Point(currentMouse.X - _lastMouse.X, currentMouse.Y - _lastMouse.Y);
            _lastMouse = currentMouse;

            // Each axis adds direction times distance over twice the selection size. For example,
            // dragging the right edge 40 pixels right on an 800-wide selection adds 40 / 1600 =
            // 0.025. At a corner each axis adds half as much, so 40 right and 30 down on 800 by
            // 600 adds 0.0125 + 0.0125.
            _behavior.PipScale += (_dragScale.X * delta.X) / (2 * _behavior.Selection.Width);
            _behavior.PipScale += (_dragScale.Y * delta.Y) / (2 * _behavior.Selection.Height);

            // ApplyPlacement clamps the new scale, so dragging past the limits stops growing or
            // shrinking the window.
            ApplyPlacement();
        }

        private void AssociatedObject_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _resizing = false;
            _behavior.Window.ReleaseMouseCapture();
            _behavior.OnResizeCompleted();
        }

        private Point GetDragScale()
        {
            Point dragScale = new Point(0, 0);
            // With a 200-wide window and the 12 margin, x below 12 gives -1 and x above 188 gives
            // 1. Dragging the left edge leftwards, a negative delta, therefore also grows the
            // preview.
            Point mousePos = Mouse.GetPosition(_behavior.Window.GetWindow());

            // pick a direction for each axis whose edge is near the mouse
            if (mousePos.X < _resizeMargin)
            {
                dragScale.X = -1;
            }
            else if (mousePos.X > _behavior.Window.Width - _resizeMargin)
            {
                dragScale.X = 1;
            }

            if (mousePos.Y < _resizeMargin)
            {
                dragScale.Y = -1;
            }
            else if (mousePos.Y > _behavior.Window.Height - _resizeMargin)
            {
                dragScale.Y = 1;
            }

            // if we're close to a corner, balance scaling between axes
            if (dragScale.X != 0 && dragScale.Y != 0)
            {
                // At a corner both axes count, and each weight is halved so that the two axes
                // share the change.
                dragScale.X *= .5;
                dragScale.Y *= .5;
            }

            return dragScale;
        }

        private void SnapToNearestPosition()
        {
            Point selectionCenter = new Point(Selection.Left + Selection.Width / 2, Selection.Top + Selection.Height / 2);
            // The window centre is taken in screen pixels and converted with PixelToPointTransform
            // before it is compared with the selection centre.
            Point midPoint = _behavior.Window.GetWindow().PointToScreen(new Point(_behavior.Window.ActualWidth / 2, _behavior.Window.ActualHeight / 2));
            Point midPointDIPs = ObsaDex.Win32.ScaleUI.PixelToPointTransform.Transform(midPoint);
            // The four tests cannot overlap, so at most one sets Placement. A centre exactly level
            // with the selection centre on either axis matches none and keeps the current
            // Placement.
            if (midPointDIPs.X < selectionCenter.X && midPointDIPs.Y < selectionCenter.Y)
            {
                _behavior.Placement = PipPlacement.TopLeft;
            }

            if (midPointDIPs.X > selectionCenter.X && midPointDIPs.Y < selectionCenter.Y)
            {
                _behavior.Placement = PipPlacement.TopRight;
            }

            if (midPointDIPs.X < selectionCenter.X && midPointDIPs.Y > selectionCenter.Y)
            {
                _behavior.Placement = PipPlacement.BottomLeft;
            }

            if (midPointDIPs.X > selectionCenter.X && midPointDIPs.Y > selectionCenter.Y)
            {
                _behavior.Placement = PipPlacement.BottomRight;
            }
        }

        public void ApplyPlacement()
        {
            // Fullscreen covers the whole selection, taskbar included, and skips the scale clamp.
            if (_behavior.Placement == PipPlacement.Fullscreen)
            {
                SetPosition(Selection);
                return;
            }

            // Corner placements use the selection trimmed to its monitor's working area.
            Rect selectionSansTaskbar = GetSelectionSansTaskbar();

            // Clamp to reasonable bounds
            _behavior.PipScale = Math.Max(0.1, Math.Min(_behavior.PipScale, 0.5));

            Rect position = PositionHelper.GetPosition(selectionSansTaskbar, _behavior.Placement, _behavior.PipScale, _behavior.AspectRatio, _resizeMargin);
            SetPosition(position);
        }

        protected virtual void SetPosition(Rect position)
        {
            // The rectangle is converted to pixels for MoveWindow. Width and Height are then set
            // again below in the window's own units.
            Rect transformedPosition = _dpiChecker.ScaleUIPointToPixelTransformBounds(position);

            Window window = _behavior.Window.GetWindow();
            window?.MoveWindow(transformedPosition.Left, transformedPosition.Top, transformedPosition.Width, transformedPosition.Height);

            double dpiScale = _behavior.Window?.GetWindow() == null ? 1 : PresentationSource.FromVisual(_behavior.Window.GetWindow())?.CompositionTarget?.TransformToDevice.M11 ?? 1;

            // The DpiScaleX/Y properties are not reported consistently on certain combinations of mixed-DPI displays and DPI settings.
            // Seems to be an issue with the Stream Deck, RTX Video HDR, and Blue Yeti X, at least.
            // Using GetDpiFromRect to calc for cameras instead of MW DpiScaleX/Y, fixes issue with Blue yeti and Stream deck
            // Confirmed in both maximized and non-maximized SE
            // Possibly applies to Win edition also but I don't have testing that far set up
            double systemDpi = _dpiChecker.GetSystemDpi().X / 96;
            // For example, a system DPI of 144 gives 1.5. On a monitor at scale 1.0 the ratio is
            // 1.5, so a 320 by 180 position becomes 480 by 270, while matching scales leave it
            // unchanged.
            double systemToMonitorScale = systemDpi / dpiScale;

            _behavior.Window.Width = position.Width * systemToMonitorScale;
            _behavior.Window.Height = position.Height * systemToMonitorScale;
        }

        private Rect GetSelectionSansTaskbar()
        {
            // The selection's own DPI turns its units into pixels for comparison with screen
            // bounds. For example, 144 DPI gives a scale of 1.5.
            MonitorAware.Models.Dpi selectionDpi = _dpiChecker.GetDpiFromRect(Selection);
            Point dpiScale = new Point(selectionDpi.X / 96d, selectionDpi.Y / 96d);

            foreach (ScreenInfo screen in _screenProvider.AllScreens)
            {
                System.Drawing.Rectangle selection = new System.Drawing.Rectangle((int)(dpiScale.X * Selection.X), (int)(dpiScale.Y * Selection.Y), (int)(dpiScale.X * Selection.Width), (int)(dpiScale.Y * Selection.Height));
                // Only a screen whose bounds hold the whole scaled selection is used. A selection
                // spanning monitors matches none and is returned untrimmed.
                if (screen.Bounds.Contains(selection))
                {
                    selection.Intersect(screen.WorkingArea);
                    // Intersecting with the working area removes the taskbar strip, and the result
                    // is then scaled back. For example, 1920 by 1080 at scale 1 on a screen whose
                    // working area ends at 1040 gives 1920 by 1040.
                    return new Rect(selection.Left / dpiScale.X, selection.Top / dpiScale.Y, selection.Width / dpiScale.X, selection.Height / dpiScale.Y);
                }
            }

            return Selection;
        }
    }
}
