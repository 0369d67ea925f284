/*
 * Clamps a text box's numeric entry into the range ValueMin to ValueMax, which default to 0 and
 * 100, whenever Enter is pressed, the box loses focus, or either bound is changed. All three paths
 * call FormatTextBoxText. It parses the trimmed text, writes back the clamped number, pushes it to
 * the bound source and then runs PostFormatCommand if that command can execute. Text that does not
 * parse is replaced by the source value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace WPFCommonControls.AttachedBehaviors
{
    public class FormatTextOnEnterOrLostFocusTextBoxBehavior : Behavior<TextBox>
    {
        public static readonly DependencyProperty ValueMaxProperty =
            DependencyProperty.Register("ValueMax", typeof(double), typeof(FormatTextOnEnterOrLostFocusTextBoxBehavior), new PropertyMetadata(100.0, OnValueMaxChanged));
        public double ValueMax
        {
            get { return (double)GetValue(ValueMaxProperty); }
            set { SetValue(ValueMaxProperty, value); }
        }
        /// <summary>
        /// Runs on every change of ValueMax, including one made before the behavior is attached,
        /// which is why FormatTextBoxText checks for a null text box.
        /// </summary>
        private static void OnValueMaxChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = (FormatTextOnEnterOrLostFocusTextBoxBehavior)sender;
            behavior.FormatTextBoxText();
        }

        public static readonly DependencyProperty ValueMinProperty =
            DependencyProperty.Register("ValueMin", typeof(double), typeof(FormatTextOnEnterOrLostFocusTextBoxBehavior), new PropertyMetadata(0.0, OnValueMinChanged));
        public double ValueMin
        {
            get { return (double)GetValue(ValueMinProperty); }
            set { SetValue(ValueMinProperty, value); }
        }
        private static void OnValueMinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = (FormatTextOnEnterOrLostFocusTextBoxBehavior)sender;
            behavior.FormatTextBoxText();
        }

        public static readonly DependencyProperty PostFormatCommandProperty =
            DependencyProperty.Register("PostFormatCommand", typeof(ICommand), typeof(FormatTextOnEnterOrLostFocusTextBoxBehavior), new PropertyMetadata(null));
        public ICommand PostFormatCommand
        {
            get { return (ICommand)GetValue(PostFormatCommandProperty); }
            set { SetValue(PostFormatCommandProperty, value); }
        }

        public static readonly DependencyProperty PostFormatCommandParameterProperty =
            DependencyProperty.Register("PostFormatCommandParameter", typeof(object), typeof(FormatTextOnEnterOrLostFocusTextBoxBehavior), new PropertyMetadata(null));
        public object PostFormatCommandParameter
        {
            get { return GetValue(PostFormatCommandParameterProperty); }
            set { SetValue(PostFormatCommandParameterProperty, value); }
        }

        /// <summary>
        /// Assigned in OnAttached and null before that, so bound changes made earlier are ignored
        /// by FormatTextBoxText.
        /// </summary>
        private TextBox _attachedTextBox;
        protected override void OnAttached()
        {
            _attachedTextBox = AssociatedObject;
            _attachedTextBox.KeyDown += OnAttachedTextBoxKeyDown;
            _attachedTextBox.LostFocus += OnAttachedTextBoxLostFocus;
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            _attachedTextBox.KeyDown -= OnAttachedTextBoxKeyDown;
            _attachedTextBox.LostFocus -= OnAttachedTextBoxLostFocus;
            base.OnDetaching();
        }

        private void OnAttachedTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
                return;

            FormatTextBoxText();
        }

        private void OnAttachedTextBoxLostFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            FormatTextBoxText();
        }

        private void FormatTextBoxText()
        {
            if (_attachedTextBox == null)
                return;

            string s = _attachedTextBox.Text.Trim();
            double d;
            if (Double.TryParse(s, out d))
            {
                // Max then Min: 150 with bounds 0 and 100 becomes 100 and -5 becomes 0; if
                // ValueMin exceeds ValueMax the maximum wins, so 7 with bounds 10 and 5 gives 5.
                d = Math.Min(Math.Max(d, ValueMin), ValueMax);
                s = d.ToString();
                _attachedTextBox.Text = s;
                // Updates the source immediately so it holds the clamped value before
                // PostFormatCommand runs.
                var sourceBinding = _attachedTextBox.GetBindingExpression(TextBox.TextProperty);
                if (sourceBinding != null)
                    sourceBinding.UpdateSource();
                if (PostFormatCommand != null && PostFormatCommand.CanExecute(PostFormatCommandParameter))
                    PostFormatCommand.Execute(PostFormatCommandParameter);
            }
            else
            {
                // Unparsable text is thrown away by reloading the source value into the box; with
                // no binding the typed text remains.
                var binding = _attachedTextBox.GetBindingExpression(TextBox.TextProperty);
                if (binding != null)
                    binding.UpdateTarget();
            }
        }
    }
}
