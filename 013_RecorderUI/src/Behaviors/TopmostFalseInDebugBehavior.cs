using System.Windows;
using System.Windows.Interactivity;

namespace RecorderUI.Behaviors
{
    public class TopmostFalseInDebugBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
#if DEBUG
            Window window = this.AssociatedObject;
            if (window != null)
            {
                window.Topmost = false;
            }
#endif
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject == null)
            {
                return;
            }

            AssociatedObject.Topmost = true;
        }
    }
}
