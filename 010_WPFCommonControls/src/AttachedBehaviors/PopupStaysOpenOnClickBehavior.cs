/*
 * Tracks open popups in a shared static list so they can all be closed in one pass. Opening a
 * popup adds its behavior at the front, and closing or unloading removes it.
 * ClosePopupsIfNecessary asks every tracked behavior to close its popup unless the popup is
 * flagged to stay open or the mouse is over it. Derived classes can see the list and override the
 * decision for each popup.
 */
using System.Collections.Generic;
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Behavior for the Popup control that will keep the popup open when a popup child is clicked. Only one popup will stay open at a time. When a new popup is opened, the previous one will close.
    /// </summary>
    /// <seealso cref="Microsoft.Xaml.Behaviors.Behavior{System.Windows.Controls.Primitives.Popup}" />
    public class PopupStaysOpenOnClickBehavior : Behavior<System.Windows.Controls.Primitives.Popup>
    {
        /// <summary>
        /// The popup stays open when clicked dependency property
        /// </summary>
        public static readonly DependencyProperty PopupShouldStayOpenProperty =
            DependencyProperty.Register(nameof(PopupShouldStayOpen), typeof(bool), typeof(PopupStaysOpenOnClickBehavior));

        private System.Windows.Controls.Primitives.Popup _attachedPopup;

        /// <summary>
        /// The collection of active popups being tracked
        /// </summary>
        protected static readonly List<PopupStaysOpenOnClickBehavior> ListeningBehaviors = new List<PopupStaysOpenOnClickBehavior>();

        /// <summary>
        /// Sets or get whether the popup control should stay open when clicked
        /// </summary>
        public bool PopupShouldStayOpen
        {
            get => (bool)GetValue(PopupShouldStayOpenProperty);
            set => SetValue(PopupShouldStayOpenProperty, value);
        }

        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            _attachedPopup = AssociatedObject;
            _attachedPopup.Opened += AttachedPopupOnOpened;
            _attachedPopup.Closed += AttachedPopupOnClosed;
            // Unloaded shares the closed handler, so a popup removed from the tree while open
            // leaves the list.
            _attachedPopup.Unloaded += AttachedPopupOnClosed;
            base.OnAttached();
        }

        /// <summary>
        /// When overridden in a derived class, is invoked when the connection to the object is removed.
        /// </summary>
        protected override void OnDetaching()
        {
            _attachedPopup.Opened -= AttachedPopupOnOpened;
            _attachedPopup.Closed -= AttachedPopupOnClosed;
            _attachedPopup.Unloaded -= AttachedPopupOnClosed;
            ListeningBehaviors.Remove(this);
            base.OnDetaching();
        }

        void AttachedPopupOnOpened(object sender, System.EventArgs eventArgs)
        {
            // The Contains check stops a popup that raises Opened again from being listed twice.
            if (!ListeningBehaviors.Contains(this))
                ListeningBehaviors.Insert(0, this);
        }

        void AttachedPopupOnClosed(object sender, System.EventArgs eventArgs)
        {
            ListeningBehaviors.Remove(this);
        }

        /// <summary>
        /// Checks if popups should close based on behavior settings.
        /// </summary>
        /// <param name="forceClose">Force close the popup</param>
        public static void ClosePopupsIfNecessary(bool forceClose = false)
        {
            // forceClose is passed unchanged to each tracked behavior; with true, every tracked
            // popup closes whatever its flag or the mouse position.
            new List<PopupStaysOpenOnClickBehavior>(ListeningBehaviors).ForEach(delegate(PopupStaysOpenOnClickBehavior behavior) { behavior.ClosePopupIfNecessary(forceClose); });
        }

        /// <summary>
        /// Closes the popup if necessary.
        /// </summary>
        /// <param name="forceClose">Force popup to close</param>
        protected virtual void ClosePopupIfNecessary(bool forceClose)
        {
            // && binds tighter than ||, so this reads (!PopupShouldStayOpen && !IsMouseOver) ||
            // forceClose. With the flag false, a popup under the mouse stays open and one
            // elsewhere closes. With the flag true, the popup stays open unless forced.
            if (!PopupShouldStayOpen && !_attachedPopup.IsMouseOver || forceClose)
                _attachedPopup.IsOpen = false;
        }
    }
}
