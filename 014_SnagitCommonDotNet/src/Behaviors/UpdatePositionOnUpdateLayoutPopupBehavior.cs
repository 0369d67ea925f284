/*
 * Makes a Popup follow its PlacementTarget when the target moves on screen, for example when the
 * owning window is dragged. On every layout pass of the target, it compares the target's top-left
 * screen point with the last one seen. If the point differs, it nudges HorizontalOffset up by one
 * and back so the popup recomputes its placement.
 */
namespace SnagitCommonDotNet.Behaviors
{
    using System;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Interactivity;

    /// <summary>
    /// Creates a behavior that forces a popup to update its position on an update layout.
    /// </summary>
    public class UpdatePositionOnUpdateLayoutPopupBehavior : Behavior<Popup>
    {
        /// <summary>
        /// The old location
        /// </summary>
        private Point _oldLocation;

        /// <summary>
        /// Raises the System.Windows.Interactivity.Behavior`1.Attached event. This method is invoked whenever System.Windows.Interactivity.Behavior`1.AssociatedObject is successfully set to a new value and after the actions in the System.Windows.Interactivity.Behavior`1.Attached event handlers have been executed.
        /// </summary>
        protected override void OnAttached()
        {
            // PlacementTarget must already be set when the behavior attaches. It is read here and
            // again on detach, so a target assigned later is not watched.
            AssociatedObject.PlacementTarget.LayoutUpdated += OnPlacementTargetLayoutUpdated;
            base.OnAttached();
        }

        /// <summary>
        /// Raises the System.Windows.Interactivity.Behavior`1.Detaching event and actually
        ///             removes the attached behavior from the System.Windows.Interactivity.Behavior`1.AssociatedObject.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.PlacementTarget.LayoutUpdated -= OnPlacementTargetLayoutUpdated;
            base.OnDetaching();
        }

        /// <summary>
        /// on the layout update of the placement target, updates the location if the placement target moved
        /// if the tool window's parent moves (i.e. moving the editor window), tool window tries to stay with it
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The event arguments.</param>
        private void OnPlacementTargetLayoutUpdated(object sender, EventArgs eventArgs)
        {
            // PointToScreen throws when the visual is not connected to a presentation source, for
            // example before its window is shown. Until that connection exists, the update is
            // skipped.
            if (PresentationSource.FromVisual(AssociatedObject.PlacementTarget) == null)
                return;

            var newLocation = AssociatedObject.PlacementTarget.PointToScreen(new Point(0, 0));
            if (_oldLocation == newLocation)
                return;

            // The two assignments cancel out, but each one is a property change that the Popup
            // reacts to, and that forces it to place itself again at the target's new position.
            AssociatedObject.HorizontalOffset += 1;
            AssociatedObject.HorizontalOffset -= 1;
            // _oldLocation starts at (0,0), so a target first seen at the screen origin triggers
            // no nudge.
            _oldLocation = newLocation;
        }
    }
}
