/*
 * Positions a popup horizontally relative to its placement target, using actual widths that exist
 * only after layout. After the popup loads, each layout pass of its child recomputes
 * HorizontalOffset from the target and child widths. The result differs for each placement side
 * and for SystemParameters.MenuDropAlignment.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Behavior for the Popup control that will align against the left of the target.
    /// </summary>
    /// <seealso cref="Microsoft.Xaml.Behaviors.Behavior{System.Windows.Controls.Primitives.Popup}" />
    public class LeftAlignPopupBehavior : Behavior<Popup>
    {
        // You need to hook LayoutUpdate event to change offset as LeftAlign setting fully works after popup, whose width is undetermined, is loaded.

        private FrameworkElement _popupChild;

        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.Loaded += OnPopupLoaded;
            base.OnAttached();
        }

        /// <summary>
        /// When overridden in a derived class, is invoked when the connection to the object is removed.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= OnPopupLoaded;
            _popupChild?.LayoutUpdated -= OnPopupChildLayoutUpdated;
            _popupChild = null;
            base.OnDetaching();
        }

        private void OnPopupLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            _popupChild?.LayoutUpdated -= OnPopupChildLayoutUpdated;
            _popupChild = AssociatedObject.Child as FrameworkElement;
            if (_popupChild == null) return;
            _popupChild.LayoutUpdated += OnPopupChildLayoutUpdated;
        }

        private void OnPopupChildLayoutUpdated(object sender, System.EventArgs eventArgs)
        {
            // Each guard leaves the current offset untouched when there is no target, the target
            // is not a FrameworkElement, or no child was found.
            if (AssociatedObject == null) return;
            if (AssociatedObject.PlacementTarget == null) return;

            var buttonElement = AssociatedObject.PlacementTarget as FrameworkElement;
            if (buttonElement == null) return;
            if (_popupChild == null) return;

            switch (AssociatedObject.Placement)
            {
                case PlacementMode.Left:
                    // With target width 100 and child width 250, this yields -250 when
                    // MenuDropAlignment is set and 100 otherwise; Right placement swaps the two
                    // values.
                    AssociatedObject.HorizontalOffset = SystemParameters.MenuDropAlignment ? -_popupChild.ActualWidth : buttonElement.ActualWidth;
                    break;

                case PlacementMode.Right:
                    AssociatedObject.HorizontalOffset = SystemParameters.MenuDropAlignment ? buttonElement.ActualWidth : -_popupChild.ActualWidth;
                    break;

                case PlacementMode.Bottom:
                case PlacementMode.Top:
                    // With target width 100 and child width 250, 100 - 250 = -150 shifts the popup
                    // left so its right edge lines up with the target's right edge. With
                    // MenuDropAlignment set the offset is 0.
                    AssociatedObject.HorizontalOffset = SystemParameters.MenuDropAlignment ? 0 : buttonElement.ActualWidth - _popupChild.ActualWidth;
                    break;
            }
        }
    }
}
