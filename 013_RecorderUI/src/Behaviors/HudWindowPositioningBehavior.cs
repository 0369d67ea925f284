/*
 * Keeps a HUD window placed next to a selection rectangle and moves it when the rectangle, the
 * window's size, the display settings, the minimizable flag or a user-chosen position changes.
 * Each trigger ends in UpdatePosition. That method either centres the window on CustomPosition or
 * asks the ControlPositioner for a spot, switching to the mini HUD when only that fits. Dragging
 * the window with the left button stores its centre as CustomPosition. _updatingPosition keeps the
 * behavior's own moves from being recorded as such drags.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using Microsoft.Win32;
using RecorderUI.Utilities;
using WPFCommonControls.ExtensionMethods;
using WPFCommonControls.ViewModels;

namespace RecorderUI.Behaviors
{
    internal sealed class HudWindowPositioningBehavior : Behavior<Window>
    {
        public static readonly DependencyProperty SelectionRectProperty = DependencyProperty.Register("SelectionRect", typeof(RectangleViewModel), typeof(HudWindowPositioningBehavior), new PropertyMetadata(null, SelectionRectChanged));

        public static readonly DependencyProperty ShowingMiniHudProperty = DependencyProperty.Register("ShowingMiniHud", typeof(bool), typeof(HudWindowPositioningBehavior), new PropertyMetadata(false));

        public static readonly DependencyProperty IsMinimizableProperty = DependencyProperty.Register("IsMinimizable", typeof(bool), typeof(HudWindowPositioningBehavior), new PropertyMetadata(false, IsMinimizableChanged));

        public static readonly DependencyProperty CustomPositionProperty = DependencyProperty.Register("CustomPosition", typeof(Point?), typeof(HudWindowPositioningBehavior), new PropertyMetadata(null, CustomPositionChanged));

        private readonly ControlPositioner _positioner = new ControlPositioner(new ScreenRectanglesRetriever(), new DpiCheckerWrapper());
        /// <summary>
        /// True only while UpdatePosition is moving the window. LocationChanged events raised by
        /// those moves are then not recorded as a user drag, and a nested UpdatePosition call
        /// returns at once.
        /// </summary>
        private bool _updatingPosition;
        /// <summary>
        /// Holds the last selection rectangle a position was computed for. UpdatePosition(false)
        /// skips all work when the rectangle still equals it.
        /// </summary>
        private Rect _rectCurrentlyPositionedAgainst;

        private static void SelectionRectChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (!(sender is HudWindowPositioningBehavior behavior))
            {
                return;
            }

            behavior.SelectionRectChanged(args.OldValue as RectangleViewModel, args.NewValue as RectangleViewModel);
        }

        public RectangleViewModel SelectionRect { get => (RectangleViewModel)GetValue(SelectionRectProperty); set => SetValue(SelectionRectProperty, value); }

        public bool ShowingMiniHud { get => this.GetValue<bool>(ShowingMiniHudProperty); set => SetValue(ShowingMiniHudProperty, value); }

        private static void IsMinimizableChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            (sender as HudWindowPositioningBehavior)?.MinimizeableChanged();
        }

        private void MinimizeableChanged()
        {
            // Clears ShowingMiniHud when the HUD may no longer be minimized and leaves it
            // unchanged otherwise. UpdateLayout then lets ActualWidth and ActualHeight reflect
            // that state before the forced reposition.
            ShowingMiniHud = IsMinimizable && ShowingMiniHud;
            AssociatedObject?.UpdateLayout();
            UpdatePosition(true);
        }

        public bool IsMinimizable { get => this.GetValue<bool>(IsMinimizableProperty); set => SetValue(IsMinimizableProperty, value); }

        public Point? CustomPosition { get => (Point?)GetValue(CustomPositionProperty); set => SetValue(CustomPositionProperty, value); }

        private void SelectionRectChanged(RectangleViewModel oldValue, RectangleViewModel newValue)
        {
            // Unhooking the old view model stops its changes from moving the window after it is
            // replaced. The new one is hooked and positioned against at once, while a null new
            // value leaves the window where it is.
            if (oldValue != null)
            {
                oldValue.PropertyChanged -= UpdatePositionHandler;
            }

            if (newValue != null)
            {
                newValue.PropertyChanged += UpdatePositionHandler;
                UpdatePosition(false);
            }
        }

        /// <summary>
        /// Forces a reposition even when the selection rectangle has not changed, because the
        /// cached rectangle alone would skip it.
        /// </summary>
        private static void CustomPositionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            (sender as HudWindowPositioningBehavior)?.UpdatePosition(true);
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            if (AssociatedObject == null)
            {
                return;
            }

            AssociatedObject.LocationChanged += AssociatedObject_LocationChanged;
            AssociatedObject.SizeChanged += OnSizeChanged;
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;
            SystemEvents.DisplaySettingsChanged += DisplaySettingsChangedHandler;

            // Positions the window at attach time. This does nothing yet if SelectionRect is still
            // null or the window's size is NaN.
            UpdatePosition(false);
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only changes larger than one unit on either axis trigger a reposition. A width
            // change from 300 to 300.5 is ignored, while 300 to 302 forces a new position.
            if (Math.Abs(e.PreviousSize.Width - e.NewSize.Width) > 1d ||
                Math.Abs(e.PreviousSize.Height - e.NewSize.Height) > 1d)
            {
                UpdatePosition(true);
            }
        }

        /// <summary>
        /// A move counts as a user drag only when the mouse is over the window with the left button
        /// down and no UpdatePosition move is under way.
        /// </summary>
        private void AssociatedObject_LocationChanged(object sender, EventArgs e)
        {
            //If not user triggered custom position
            if (_updatingPosition || AssociatedObject == null || !AssociatedObject.IsMouseOver ||
                Mouse.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            
            
            // Starts from the top-left corner and adds half the actual size. For example, Left
            // 100, Top 50 and a 200 by 80 window give (200, 90); with a NaN size the corner itself
            // is stored.
            Point hudWindowCenter = new Point(AssociatedObject.Left, AssociatedObject.Top);
            if (!double.IsNaN(AssociatedObject.ActualHeight) && !double.IsNaN(AssociatedObject.ActualWidth))
            {
                hudWindowCenter += new Vector(AssociatedObject.ActualWidth / 2, AssociatedObject.ActualHeight / 2);
            }

            // Setting CustomPosition runs CustomPositionChanged, which recentres the window on
            // this point through UpdatePosition(true).
            CustomPosition = hudWindowCenter;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            SystemEvents.DisplaySettingsChanged -= DisplaySettingsChangedHandler;

            if (SelectionRect != null)
            {
                SelectionRect.PropertyChanged -= UpdatePositionHandler;
            }

            if (AssociatedObject == null)
            {
                return;
            }

            AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
            AssociatedObject.SizeChanged -= OnSizeChanged;
        }

        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            OnDetaching();
        }

        private void UpdatePositionHandler(object sender, EventArgs e)
        {
            UpdatePosition(false);
        }

        private void DisplaySettingsChangedHandler(object sender, EventArgs e)
        {
            UpdatePosition(true);
        }

        private double GetHudDpiScale()
        {
            // M11 of the device transform is device pixels per unit on the x axis, for example 1.5
            // at 144 DPI. Without a presentation source, such as before the window is shown, 1.0
            // is used.
            double? hudDpiScale = PresentationSource.FromVisual(AssociatedObject)?.CompositionTarget?.TransformToDevice.M11;
            return hudDpiScale ?? 1.0;
        }

        private void UpdatePosition(bool hudSizeChanged = false)
        {
            if (_updatingPosition || AssociatedObject == null || SelectionRect == null ||
                double.IsNaN(AssociatedObject.ActualWidth) || double.IsNaN(AssociatedObject.ActualHeight))
            {
                return;
            }

            // With hudSizeChanged false, an unchanged rectangle means the last placement still
            // holds. Callers pass true when the HUD's size, the display settings, the minimizable
            // flag or the custom position changed.
            if (!hudSizeChanged && SelectionRect.Rect == _rectCurrentlyPositionedAgainst)
            {
                return;
            }

            // The cache is updated before any early return below. A NaN result from the positioner
            // is therefore not retried for the same rectangle unless a caller forces it.
            _rectCurrentlyPositionedAgainst = SelectionRect.Rect;

            // A stored custom position takes priority over the positioner, and the window is
            // centred on it using its actual size. For example, point (200, 90) and a 200 by 80
            // window give Left 100, Top 50.
            if (CustomPosition.HasValue)
            {
                _updatingPosition = true;
                AssociatedObject.Left = this.CustomPosition.Value.X - AssociatedObject.ActualWidth / 2;
                AssociatedObject.Top = this.CustomPosition.Value.Y - AssociatedObject.ActualHeight / 2;
                _updatingPosition = false;
                return;
            }

            double hudDpiScale = GetHudDpiScale();
            Size hudWindowSize = new Size(AssociatedObject.ActualWidth, AssociatedObject.ActualHeight);

            // Adjust the selection rect to account for current monitor DPI, since this is how it will be drawn on screen.
            Rect selectionRect = SelectionRect.Rect;
            // The rectangle is passed by reference, so the local selectionRect is replaced by the
            // converted rectangle while SelectionRect.Rect keeps its value.
            ObsaDex.Win32.ScaleUI.ConvertPointsToPixels(ref selectionRect);

            Point idealPoint = _positioner.GetIdealPosition(selectionRect, hudWindowSize, 0d, out bool mustMinimize, IsMinimizable);

            // If we're in a state where only the mini HUD would fit, re-calculate position for the mini HUD.
            // We need to update ShowingMiniHud here, so that the UI updates the size of the window prior to us
            // re-calculating the position. Then, we have to ensure that the layout updates and the window is
            // resized prior to calculating the position. We have to do this via the Dispatcher since AssociatedObject.UpdateLayout()
            // appears to ocassionally fail to re-calculate the size of the window.
            if (mustMinimize)
            {
                ShowingMiniHud = true;
                AssociatedObject.UpdateLayout();
                // Invoke blocks until the dispatcher runs this empty operation, so work queued
                // ahead of it at equal or higher priority is processed first.
                Dispatcher.Invoke(() => { }, System.Windows.Threading.DispatcherPriority.Normal);
                // The mini size is scaled to device pixels. For example, a 200 by 60 mini HUD at a
                // scale of 1.5 gives 300 by 90.
                hudWindowSize = new Size(AssociatedObject.ActualWidth * hudDpiScale, AssociatedObject.ActualHeight * hudDpiScale);
                idealPoint = _positioner.GetMinimizedPosition(selectionRect, hudWindowSize);
            }

            // A NaN coordinate from either positioner call leaves the window where it is.
            if (double.IsNaN(idealPoint.X) || double.IsNaN(idealPoint.Y))
            {
                return;
            }

            // The flag is held through the move, layout and dispatcher pass below, so the
            // LocationChanged events they raise are not stored as a user drag.
            _updatingPosition = true;

            // Until we set the window's location, the AssociatedObject.DpiScaleX and AssociatedObject.DpiScaleY properties may
            // not reflect the actual scale for the monitor on that we will position the window upon.
            AssociatedObject.MoveWindow(idealPoint.X, idealPoint.Y);

            // Update the position for the new window size calculated above when displaying the mini HUD.
            AssociatedObject.UpdateLayout();
            Dispatcher.Invoke(() => { }, System.Windows.Threading.DispatcherPriority.Normal);
            _updatingPosition = false;
        }
    }
}
