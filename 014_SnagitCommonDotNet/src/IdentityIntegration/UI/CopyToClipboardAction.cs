/*
 * A trigger action that, when its trigger fires, copies the text form of its bindable
 * ClipboardObject to the system clipboard.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Interactivity;

namespace IdentityIntegration.UI
{
    [ExcludeFromCodeCoverage]
    public class CopyToClipboardAction : TriggerAction<DependencyObject>
    {
        public static readonly DependencyProperty ClipboardObjectProperty =
            DependencyProperty.Register(nameof(ClipboardObject), typeof(object), typeof(CopyToClipboardAction));

        public object ClipboardObject
        {
            get => GetValue(ClipboardObjectProperty);
            set => SetValue(ClipboardObjectProperty, value);
        }

        protected override void Invoke(object parameter)
        {
            // The trigger's parameter is ignored; only the bound ClipboardObject supplies the
            // text, converted with ToString.
            Clipboard.SetText(ClipboardObject?.ToString());
        }
    }
}
