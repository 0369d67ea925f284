/*
 * Centres a popup on its placement target along the axis perpendicular to its placement side, and
 * keeps any offset set in XAML as an extra shift. The offsets present at attach are stored. After
 * the popup loads, every layout pass of its child recomputes the offset from the actual sizes of
 * the child and the target.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Behavior for the Popup control that center it up and down to its placement target.
    /// </summary>
    /// <seealso cref="Microsoft.Xaml.Behaviors.Behavior{System.Windows.Controls.Primitives.Popup}" />
    public class CenterPopupBehavior : Behavior<Popup>
    {
        private FrameworkElement _childElement;
        private double _originalHorzOffset;
        private double _originalVertOffset;

        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.Loaded += OnPopupLoaded;
            // Captured once, before this behavior starts overwriting the offsets. Later
            // recalculations add these stored values rather than building on their own earlier
            // results.
            _originalHorzOffset = AssociatedObject.HorizontalOffset;
            _originalVertOffset = AssociatedObject.VerticalOffset;
        }

        private void OnPopupLoaded(object sender, RoutedEventArgs e)
        {
            if (_childElement != null) _childElement.LayoutUpdated -= OnChildLayoutUpdated;
            _childElement = AssociatedObject.Child as FrameworkElement;
            if (_childElement == null) return;
            _childElement.LayoutUpdated += OnChildLayoutUpdated;
        }

        private void OnChildLayoutUpdated(object sender, System.EventArgs e)
        {
            var target = AssociatedObject.PlacementTarget as FrameworkElement;
            switch (AssociatedObject.Placement)
            {
                case PlacementMode.Top:
                case PlacementMode.Bottom:
                    // With child width 200, target width 80 and no original offset, -200/2 + 80/2
                    // = -60 moves the popup left so both centres align. With MenuDropAlignment set
                    // the sign flips to 60. A missing or non-FrameworkElement target counts as
                    // width 0.
                    AssociatedObject.HorizontalOffset = SystemParameters.MenuDropAlignment ? _childElement.ActualWidth / 2 - (target?.ActualWidth / 2 ?? 0) + _originalHorzOffset : -_childElement.ActualWidth / 2 + (target?.ActualWidth / 2 ?? 0) + _originalHorzOffset;
                    break;

                case PlacementMode.Right:
                case PlacementMode.Left:
                    // The same centring works vertically: a child height of 100 and a target
                    // height of 30 give -50 + 15 = -35.
                    AssociatedObject.VerticalOffset = -_childElement.ActualHeight / 2 + (target?.ActualHeight / 2 ?? 0) + _originalVertOffset;
                    break;
            }
        }

        /// <summary>
        /// When overridden in a derived class, is invoked when the connection to the object is removed.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= OnPopupLoaded;
            if (_childElement != null) _childElement.LayoutUpdated -= OnChildLayoutUpdated;
        }
    }
}
