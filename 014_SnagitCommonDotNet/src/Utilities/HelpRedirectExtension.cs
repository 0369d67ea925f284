/*
 * XAML markup extension that yields a RelayCommand; running the command resolves IRedirect from
 * the global container and launches the help redirect named by Target.
 */
using SnagitCommonDotNet.Utilities;
using System;
using System.Windows.Markup;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.Utilities
{
    [MarkupExtensionReturnType(typeof(RelayCommand))]
    public class HelpRedirectExtension : MarkupExtension
    {
        public string Target { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new RelayCommand(() =>
            {
                // Resolved on each run, not when the XAML loads; a null result does nothing.
                IRedirect redirect = ObsaDex.DependencyInjection.Dependency.DependencyContainer.Resolve<IRedirect>();
                redirect?.LaunchHelpRedirect(Target);
            });
        }
    }
}
