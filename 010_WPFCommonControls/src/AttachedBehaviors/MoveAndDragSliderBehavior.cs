/*
 * Lets a slider jump to the clicked point and then keep dragging from there without releasing the
 * button. Move-to-point is switched on at attach. Once the slider loads, its Thumb is found and
 * watched for MouseEnter. When the jumping thumb arrives under a still-pressed pointer, a
 * synthetic left-button-down is raised on it so the thumb starts its own drag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Behavior for the Slider control that handles move to point clicks and will then start a drag if the user holds the mouse button down.
    /// </summary>
    /// <seealso cref="Microsoft.Xaml.Behaviors.Behavior{System.Windows.Controls.Slider}" />
    public class MoveAndDragSliderBehavior : Behavior<Slider>
    {
        private Slider _attachedElement;
        private Thumb _attachedElementThumb;

        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            _attachedElement.IsMoveToPointEnabled = true;
            _attachedElement.Loaded += AttachedElement_Loaded;
        }

        /// <summary>
        /// When overridden in a derived class, is invoked when the connection to the object is removed.
        /// </summary>
        protected override void OnDetaching()
        {
            _attachedElement.Loaded -= AttachedElement_Loaded;
            // The thumb field is set only if Loaded ran and found a thumb, so a slider detached
            // before loading has nothing more to unhook.
            if (_attachedElementThumb == null) return;
            _attachedElementThumb.MouseEnter -= AttachedElementThumb_MouseEnter;
        }

        /// <summary>
        /// Handles the Loaded event of the AttachedElement control.
        /// </summary>
        private void AttachedElement_Loaded(object sender, RoutedEventArgs e)
        {
            // The search waits for Loaded because the thumb comes from the slider's template,
            // which is present in the visual tree by the time the control has loaded.
            _attachedElementThumb = DependencyObjectExtensionMethods.FindChildInVisualTree<Thumb>(_attachedElement); // track the mouse entering the thumb to continue movement of the thumb
            if (_attachedElementThumb == null) return;
            _attachedElementThumb.MouseEnter += AttachedElementThumb_MouseEnter;
        }

        /// <summary>
        /// Handles the MouseEnter event of the AttachedElementThumb control. When left mouse button is down over the thumb, continue dragging. This allows the thumb to dragged again from where it left off from the move to action.
        /// </summary>
        private static void AttachedElementThumb_MouseEnter(object sender, MouseEventArgs e)
        {
            // Requires the left button to be held and no element to hold mouse capture, meaning
            // no drag has started yet. The raised event carries the original device and
            // timestamp, so the thumb treats it as a press at this moment.
            if (e.LeftButton != MouseButtonState.Pressed || e.MouseDevice.Captured != null) return;
            var mouseButtonEventArgs = new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, MouseButton.Left) {RoutedEvent = UIElement.MouseLeftButtonDownEvent};
            (sender as Thumb)?.RaiseEvent(mouseButtonEventArgs);
        }
    }
}
