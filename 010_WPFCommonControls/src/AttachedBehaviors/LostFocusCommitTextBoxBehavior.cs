/*
 * Pushes a text box's bound Text to its source when focus leaves. If the binding reports a
 * validation error, it instead pulls the source value back into the box, discarding the invalid
 * text. OnAttached keeps the text box and hooks both LostFocus and LostKeyboardFocus to
 * CommitValue, and OnDetaching unhooks the same instance.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors
{
    public class LostFocusCommitTextBoxBehavior : Behavior<TextBox>
    {
        private TextBox _AttachedTextBox;

        protected override void OnAttached()
        {
            _AttachedTextBox = base.AssociatedObject;
            _AttachedTextBox.LostFocus += OnAttachedTextBoxLostFocus;
            _AttachedTextBox.LostKeyboardFocus += OnAttachedTextBoxLostKeyboardFocus;

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            _AttachedTextBox.LostFocus -= OnAttachedTextBoxLostFocus;
            _AttachedTextBox.LostKeyboardFocus -= OnAttachedTextBoxLostKeyboardFocus;
            base.OnDetaching();
        }

        private void OnAttachedTextBoxLostFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            CommitValue();
        }

        private void OnAttachedTextBoxLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            CommitValue();
        }

        private void CommitValue()
        {
            // One focus change can raise both events, so this may run twice. With no binding on
            // Text, nothing happens.
            var bindingExpression = base.AssociatedObject.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null)
            {
                if (!bindingExpression.HasValidationError)
                {
                    bindingExpression.UpdateSource();
                }
                else
                {
                    // Replaces the typed text with the current source value.
                    bindingExpression.UpdateTarget();
                }

            }
        }
    }
}
