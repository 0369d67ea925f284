/*
 * Points a PointingSquaredRectangle's arrow at whatever its enclosing popup is placed against.
 * When the shape loads, it looks up its logical Popup ancestor. It then re-evaluates the direction
 * both when the popup opens and after every popup layout pass, because placement can move the
 * popup to the other side of its target. The side is decided by translating the popup child's
 * origin into the target's coordinates and checking the sign.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.CustomShapes;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Behavior for the PointingRectangle that changes the point position based on the contextual positioning of the popup parent.
    /// </summary>
    /// <seealso cref="Microsoft.Xaml.Behaviors.Behavior{WPFCommonControls.CustomShapes.PointingSquaredRectangle}" />
    public class PointingRectangleContextualPointDirectionBehavior : Behavior<PointingSquaredRectangle>
    {
        private Popup _parentPopup;
        
        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.Loaded += OnLoaded;
            base.OnAttached();
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // With no Popup ancestor the behavior stays inert, and OnDetaching has nothing extra
            // to remove.
            if (_parentPopup != null)
            {
                _parentPopup.Opened -= OnParentPopupOpened;
                _parentPopup.LayoutUpdated -= OnParentPopupOpened;
            }
            _parentPopup = DependencyObjectExtensionMethods.FindLogicalAncestor<Popup>(AssociatedObject);
            if (_parentPopup == null) return;
            _parentPopup.Opened += OnParentPopupOpened;
            _parentPopup.LayoutUpdated += OnParentPopupOpened;
        }

        /// <summary>
        /// When overridden in a derived class, is invoked when the connection to the object is removed.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= OnLoaded;
            if (_parentPopup != null)
            {
                _parentPopup.Opened -= OnParentPopupOpened;
                _parentPopup.LayoutUpdated -= OnParentPopupOpened;
            }
            base.OnDetaching();
        }

        private void OnParentPopupOpened(object sender, System.EventArgs e)
        {
            // Placement modes other than the four sides and Custom leave PointPosition unchanged.
            // For Custom, the current PointPosition chooses the axis and only the side is flipped,
            // so Left becomes Right when the popup lies left of the target.
            switch (_parentPopup.Placement)
            {
                case PlacementMode.Top:
                case PlacementMode.Bottom:
                    // A popup above its target gets the point on its bottom edge, so it points
                    // down at the target; otherwise the point goes on top.
                    AssociatedObject.PointPosition = PopupIsAboveTarget() ? Position.Bottom : Position.Top;
                    break;

                case PlacementMode.Right:
                case PlacementMode.Left:
                    AssociatedObject.PointPosition = PopupIsLeftOfTarget() ? Position.Right : Position.Left;
                    break;

                case PlacementMode.Custom:
                    switch (AssociatedObject.PointPosition)
                    {
                        case Position.Top:
                        case Position.Bottom:
                            AssociatedObject.PointPosition = PopupIsAboveTarget() ? Position.Bottom : Position.Top;
                            break;

                        case Position.Left:
                        case Position.Right:
                            AssociatedObject.PointPosition = PopupIsLeftOfTarget() ? Position.Right : Position.Left;
                            break;
                    }
                    break;
            }
        }

        private bool PopupIsAboveTarget()
        {
            // Without a child, this method and PopupIsLeftOfTarget return false, which gives a Top
            // or Left point.
            if (_parentPopup?.Child == null) return false;
            // A child origin that maps to (10, -40) in target coordinates lies above the target,
            // so this returns true.
            return _parentPopup.Child.TranslatePoint(new Point(0, 0), _parentPopup.PlacementTarget).Y < 0;
        }

        private bool PopupIsLeftOfTarget()
        {
            if (_parentPopup?.Child == null) return false;
            return _parentPopup.Child.TranslatePoint(new Point(0, 0), _parentPopup.PlacementTarget).X < 0;
        }
    }
}
