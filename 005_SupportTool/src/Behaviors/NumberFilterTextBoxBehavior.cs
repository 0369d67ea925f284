/*
 * Filters what can be typed into a WPF TextBox so that each piece of typed text must start with a
 * digit. Attaching the behavior hooks two preview handlers on the box, and detaching unhooks them.
 * The text handler marks non-digit input as handled, so the box never receives it, and can beep
 * when asked. The key handler separately blocks the space key.
 */
using System.Media;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace SupportTool.Behaviors
{
    public class NumberFilterTextBoxBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// Defaults to false, so the beep only plays when XAML or a binding turns it on.
        /// </summary>
        public static readonly DependencyProperty BeepOnErrorProperty = DependencyProperty.Register(
            nameof(BeepOnError), typeof (bool), typeof (NumberFilterTextBoxBehavior),
            new PropertyMetadata(default(bool)));


        public bool BeepOnError
        {
            get { return (bool) GetValue(BeepOnErrorProperty); }
            set { SetValue(BeepOnErrorProperty, value); }
        }

        protected override void OnAttached()
        {
            AssociatedObject.PreviewTextInput += AssociatedObjectOnPreviewTextInput;
            AssociatedObject.PreviewKeyDown += AssociatedObjectOnPreviewKeyDown;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewTextInput -= AssociatedObjectOnPreviewTextInput;
            AssociatedObject.PreviewKeyDown -= AssociatedObjectOnPreviewKeyDown;
        }

        private void AssociatedObjectOnPreviewKeyDown(object sender, KeyEventArgs args)
        {
            // This assigns rather than adds to Handled, so every key other than Space leaves it
            // false here; Backspace, Delete and the arrow keys keep working.
            args.Handled = (args.Key == Key.Space);
        }

        private void AssociatedObjectOnPreviewTextInput(object sender, TextCompositionEventArgs args)
        {
            //Since this text box will never support a new line we can ignore the text if its simply a NewLine
            if (args.Text == "\r")
                return;

            // Only the first character is tested. A composition of "5a" passes, while "a", "-" or
            // "." is rejected.
            if (!Regex.Match(args.Text, "^[0-9]").Success)
            {
                if (BeepOnError)
                    SystemSounds.Beep.Play();
                args.Handled = true;
            }
        }
    }
}
