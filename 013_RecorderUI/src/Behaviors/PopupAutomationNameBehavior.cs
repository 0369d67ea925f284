/*
 * Gives the root of a popup's visual tree an automation name each time the popup opens, taking the
 * name from AutomationName. Nothing is set when that name is null or empty.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using System.Windows.Media;

namespace RecorderUI.Behaviors
{
    public class PopupAutomationNameBehavior : Behavior<Popup>
    {
        public static readonly DependencyProperty AutomationNameProperty = DependencyProperty.Register("AutomationName", typeof(string), typeof(PopupAutomationNameBehavior), new PropertyMetadata(null));

        public string AutomationName { get => (string)GetValue(AutomationNameProperty); set => SetValue(AutomationNameProperty, value); }

        protected override void OnAttached()
        {
            if (AssociatedObject == null)
            {
                return;
            }

            AssociatedObject.Opened += AssociatedObject_Opened;
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject == null)
            {
                return;
            }

            AssociatedObject.Opened -= AssociatedObject_Opened;
        }

        private DependencyObject GetRootVisual()
        {
            // Popup content lives in its own visual tree, so climbing parents from Child ends at
            // that tree's root. The loop returns the first element with no parent, or null when
            // Child is null.
            for (DependencyObject child = AssociatedObject.Child; child != null; child = VisualTreeHelper.GetParent(child))
            {
                DependencyObject parent = VisualTreeHelper.GetParent(child);
                if (parent == null)
                {
                    return child;
                }
            }

            return null;
        }

        private void AssociatedObject_Opened(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(AutomationName))
            {
                // The name is applied on every Opened event, so a name changed while the popup is
                // closed takes effect at the next open.
                GetRootVisual()?.SetValue(AutomationProperties.NameProperty, AutomationName);
            }
        }
    }
}
