/*
 * Sends a window's deactivation, movement and mouse presses to one shared closing pass over the
 * popups tracked by PopupStaysOpenOnClickBehavior. Each handler calls ClosePopupsIfNecessary
 * without forcing, so popups that are flagged to stay open or are under the mouse stay open.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Behavior for the Window that closes active popups that are in the <see cref="PopupStaysOpenOnClickBehavior.ListeningBehaviors"/> collection. Active popups are closed when the window deactivates, is clicked or has it location changed.
    /// </summary>
    /// <seealso cref="Microsoft.Xaml.Behaviors.Behavior{System.Windows.Window}" />
    public class ClosePopupsWindowBehavior : Behavior<Window>
    {
        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            // Deactivation and movement are included because a popup is its own top-level window
            // and does not follow its owner when the owner moves.
            AssociatedObject.Deactivated += OnWindowDeactivated;
            AssociatedObject.LocationChanged += OnWindowLocationChanged;
            // PreviewMouseDown tunnels down from the window, so the check runs before the clicked
            // control handles the press, even if that control then marks the event handled.
            AssociatedObject.PreviewMouseDown += OnWindowPreviewMouseDown;
            base.OnAttached();
        }

        /// <summary>
        /// When overridden in a derived class, is invoked when the connection to the object is removed.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.Deactivated -= OnWindowDeactivated;
            AssociatedObject.LocationChanged -= OnWindowLocationChanged;
            AssociatedObject.PreviewMouseDown -= OnWindowPreviewMouseDown;
            base.OnDetaching();
        }

        private void OnWindowDeactivated(object sender, EventArgs args)
        {
            PopupStaysOpenOnClickBehavior.ClosePopupsIfNecessary();
        }

        private void OnWindowLocationChanged(object sender, EventArgs args)
        {
            PopupStaysOpenOnClickBehavior.ClosePopupsIfNecessary();
        }

        private void OnWindowPreviewMouseDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            PopupStaysOpenOnClickBehavior.ClosePopupsIfNecessary();
        }
    }
}
