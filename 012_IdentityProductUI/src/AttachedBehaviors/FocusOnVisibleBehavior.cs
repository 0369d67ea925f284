using System.Windows;
using System.Windows.Interactivity;

namespace Identity.Product.UI.AttachedBehaviors
{
    // Sometimes we want the FrameworkElement to have focus when it becomes visible,
    // like a TextBox within a TabItem. Attach this behavior to the FrameworkElement
    // to have it set the focus once it becomes visible.
    internal class FocusOnVisibleBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            AssociatedObject.IsVisibleChanged += (sender, e) =>
            {
                bool isVisible = (bool)e.NewValue;
                if (isVisible) 
                    AssociatedObject.Focus();    
            };;
        }
    }
}
