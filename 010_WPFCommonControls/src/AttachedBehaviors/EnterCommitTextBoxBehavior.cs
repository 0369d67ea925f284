using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Behavior to commit a contained text box's bound source directly when the Enter key is pressed.
    /// Normally, the source is only commited when the control loses focus. This behavior directly commits the
    /// source upon Enter key press.
    /// </summary>
    public class EnterCommitTextBoxBehavior : Behavior<TextBox>
    {
        public static readonly DependencyProperty NewFocusObjectProperty = DependencyProperty.Register("NewFocusObject", typeof(IInputElement), typeof(EnterCommitTextBoxBehavior), new PropertyMetadata(null));
        public IInputElement NewFocusObject
        {
            get { return (IInputElement)GetValue(NewFocusObjectProperty); }
            set { SetValue(NewFocusObjectProperty, value); }
        }

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(EnterCommitTextBoxBehavior), new PropertyMetadata(null));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(EnterCommitTextBoxBehavior), new PropertyMetadata(null));

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void OnAttached()
        {
            AssociatedObject.KeyDown += AssociatedObject_PreviewKeyDown;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.KeyDown -= AssociatedObject_PreviewKeyDown;
        }

        private void AssociatedObject_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            const Key commitKey = Key.Return;
            if (e.Key != commitKey)
                return;

            var focusScopeParent = FocusManager.GetFocusScope(AssociatedObject); // remember focusscope before Command executecommand

            // Immediate propagation of textbox content to the bound object, before the command reads it.
            var binding = AssociatedObject.GetBindingExpression(TextBox.TextProperty);
            if (binding != null)
            {
                if (!binding.HasValidationError)
                    binding.UpdateSource();
                else
                    binding.UpdateTarget();
            }

            if (Command != null && Command.CanExecute(CommandParameter))
                Command.Execute(CommandParameter);

            if (NewFocusObject != null)
                FocusManager.SetFocusedElement(focusScopeParent, NewFocusObject);
        }
    }
}
