/*
 * Keeps a process-wide list of open popups, most recently opened first, so a caller can close the
 * topmost one. Opening a popup puts its behavior at the front, and closing or unloading removes
 * it. CloseActivePopup closes only the front entry and reports whether there was one.
 */
using System.Collections.Generic;
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Behavior for the Popup control that will close the currently active popup when the ESC key is pressed
    /// </summary>
    /// <seealso cref="Microsoft.Xaml.Behaviors.Behavior{System.Windows.Controls.Primitives.Popup}" />
    public class EscapeClosesPopupBehavior : Behavior<System.Windows.Controls.Primitives.Popup>
    {
        /// <summary>
        /// Static, so every instance shares it; index 0 holds the most recently opened popup that
        /// is still listed.
        /// </summary>
        private static readonly List<EscapeClosesPopupBehavior> ListeningBehaviors = new List<EscapeClosesPopupBehavior>();

        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.Opened += AttachedPopupOnOpened;
            AssociatedObject.Closed += AttachedPopupOnClosed;
            // Unloaded also removes the entry, so a popup torn down while open does not stay in
            // the list.
            AssociatedObject.Unloaded += AttachedPopupOnClosed;
            base.OnAttached();
        }

        /// <summary>
        /// When overridden in a derived class, is invoked when the connection to the object is removed.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.Opened -= AttachedPopupOnOpened;
            AssociatedObject.Closed -= AttachedPopupOnClosed;
            AssociatedObject.Unloaded -= AttachedPopupOnClosed;
            ListeningBehaviors.Remove(this);
            base.OnDetaching();
        }

        private void AttachedPopupOnOpened(object sender, System.EventArgs eventArgs)
        {
            // The Contains check keeps each behavior in the list at most once if Opened fires
            // again.
            if (!ListeningBehaviors.Contains(this))
                ListeningBehaviors.Insert(0, this);
        }

        private void AttachedPopupOnClosed(object sender, System.EventArgs eventArgs)
        {
            ListeningBehaviors.Remove(this);
        }

        /// <summary>
        /// Closes the first popup in the ListeningBehaviors collection.
        /// </summary>
        /// <returns>True if a popup was closed</returns>
        public static bool CloseActivePopup()
        {
            if (ListeningBehaviors.Count <= 0) return false;
            // Once the popup's Closed handler removes this entry, the next call closes the popup
            // below it.
            ListeningBehaviors[0].ClosePopup();
            return true;
        }

        /// <summary>
        /// Closes the popup.
        /// </summary>
        public void ClosePopup()
        {
            AssociatedObject.IsOpen = false;
        }
    }
}
