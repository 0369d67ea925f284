/*
 * Same pattern as HelpRedirectExtension but calls LaunchRedirect: the markup extension yields a
 * RelayCommand that resolves IRedirect when it runs and launches the redirect named by Target.
 */
using SnagitCommonDotNet.Utilities;
using System;
using System.Windows.Markup;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.Utilities
{
    [MarkupExtensionReturnType(typeof(RelayCommand))]
    public class RedirectExtension : MarkupExtension
    {
        public string Target { get; set; }

        public RedirectExtension() { }
        /// <summary>
        /// Lets XAML pass the key positionally instead of setting Target by name.
        /// </summary>
        public RedirectExtension(string target)
        {
            Target = target;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new RelayCommand(() =>
            {
                IRedirect redirect = ObsaDex.DependencyInjection.Dependency.DependencyContainer.Resolve<IRedirect>();
                redirect?.LaunchRedirect(Target);
            });
        }
    }
}
