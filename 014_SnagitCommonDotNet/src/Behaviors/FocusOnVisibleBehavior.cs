/*
 * Gives keyboard focus to a FrameworkElement each time it becomes visible. It subscribes to
 * visibility changes on attach and unsubscribes on detach.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace SnagitCommonDotNet.Behaviors
{
    /// <summary>
    /// Sets focus on an element that goes from invisible to visible
    /// </summary>
    public class FocusOnVisibleBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            AssociatedObject.IsVisibleChanged += OnIsVisibleChanged;
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.IsVisibleChanged -= OnIsVisibleChanged;
            base.OnDetaching();
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is bool visibility && visibility)
            {
                // Focusable is forced on first, because Keyboard.Focus does not move focus to an
                // element that cannot take it.
                AssociatedObject.Focusable = true;
                Keyboard.Focus(AssociatedObject);
            }
        }
    }
}
