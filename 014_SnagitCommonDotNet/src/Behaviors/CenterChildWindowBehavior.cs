using System.Windows;
using System.Windows.Interactivity;
using SnagitCommonDotNet.Utilities;
using ObsaDex.DependencyInjection;

namespace SnagitCommonDotNet.Behaviors
{
    /// <summary>
    /// A behavior that centers a child window to its parent. Supports parent maximized and restored.
    /// </summary>
    public sealed class CenterChildWindowBehavior : Behavior<Window>
    {
        private readonly IParentWindowWrapper _parentWindow = Dependency.DependencyContainer.Resolve<IParentWindowWrapper>();

        protected override void OnAttached()
        {
            if (_parentWindow != null)
            {
                AssociatedObject.WindowStartupLocation = _parentWindow.IsMaximized
                    ? WindowStartupLocation.CenterScreen
                    : WindowStartupLocation.CenterOwner;
            }
        }
    }
}
