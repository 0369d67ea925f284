/*
 * Clamps a numeric text box entry into a minimum/maximum range read from MinMaxAttachedProperties
 * on the text box. Clamping runs when Enter is pressed, when focus leaves, and when either bound
 * changes. Every path funnels into FormatTextBoxText, which parses the trimmed text, clamps it,
 * writes it back, pushes it to the bound source and then runs an optional command. Text that does
 * not parse is replaced by the source value instead. A snapshot of the last text and a flag set on
 * keyboard-focus loss coordinate the focus events.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Format text box content to be within a specified range of numbers.
    /// </summary>
    public class FormatOnEnterOrLostFocusBehavior : Behavior<TextBox>
    {
        public double ValueMin { get; private set; }

        /// <summary>
        /// Raised through the descriptor hook added in OnAttached; re-reads the minimum and
        /// reformats, so with FormatIfNoChanges true, raising the minimum to 10 turns a shown 3
        /// into 10.
        /// </summary>
        private void OnValueMinChanged(object sender, EventArgs e)
        {
            ValueMin = MinMaxAttachedProperties.GetValueMin(AssociatedObject);
            FormatTextBoxText();
        }

        public double ValueMax { get; private set; }

        /// <summary>
        /// Mirror of the minimum handler: with FormatIfNoChanges true, lowering the maximum from
        /// 100 to 50 rewrites a shown 80 as 50.
        /// </summary>
        private void OnValueMaxChanged(object sender, EventArgs e)
        {
            ValueMax = MinMaxAttachedProperties.GetValueMax(AssociatedObject);
            FormatTextBoxText();
        }

        /// <summary>
        /// Defaults to true; when false, FormatTextBoxText returns early if the text still equals
        /// _LastUsedText, so leaving an untouched box neither rewrites the text nor fires
        /// PostFormatCommand.
        /// </summary>
        public static readonly DependencyProperty FormatIfNoChangesProperty =
            DependencyProperty.Register("FormatIfNoChanges", typeof(bool), typeof(FormatOnEnterOrLostFocusBehavior), new PropertyMetadata(true));

        public bool FormatIfNoChanges
        {
            get { return (bool)GetValue(FormatIfNoChangesProperty); }
            set { SetValue(FormatIfNoChangesProperty, value); }
        }

        public static readonly DependencyProperty PostFormatCommandProperty =
            DependencyProperty.Register("PostFormatCommand", typeof(ICommand), typeof(FormatOnEnterOrLostFocusBehavior), new PropertyMetadata(null));

        public ICommand PostFormatCommand
        {
            get { return (ICommand)GetValue(PostFormatCommandProperty); }
            set { SetValue(PostFormatCommandProperty, value); }
        }

        public static readonly DependencyProperty PostFormatCommandParameterProperty =
            DependencyProperty.Register("PostFormatCommandParameter", typeof(object), typeof(FormatOnEnterOrLostFocusBehavior), new PropertyMetadata(null));

        public object PostFormatCommandParameter
        {
            get { return GetValue(PostFormatCommandParameterProperty); }
            set { SetValue(PostFormatCommandParameterProperty, value); }
        }

        private TextBox _AttachedTextBox;
        /// <summary>
        /// Text as of the last focus gain or the last format; the baseline for the no-change check.
        /// </summary>
        private string _LastUsedText;
        /// <summary>
        /// Set once LostKeyboardFocus has formatted and cleared on the next GotKeyboardFocus, so a
        /// LostFocus that follows does not format the same text again.
        /// </summary>
        private bool _FormattedOnLostKeyboardFocus;
        protected override void OnAttached()
        {
            _AttachedTextBox = AssociatedObject;
            ValueMin = MinMaxAttachedProperties.GetValueMin(AssociatedObject);
            ValueMax = MinMaxAttachedProperties.GetValueMax(AssociatedObject);

            // The descriptor keeps the handler and text box referenced until RemoveValueChanged
            // runs in OnDetaching, so both removals there are needed.
            DependencyPropertyDescriptor.FromProperty(MinMaxAttachedProperties.ValueMinProperty, AssociatedObject.GetType()).AddValueChanged(AssociatedObject, OnValueMinChanged);
            DependencyPropertyDescriptor.FromProperty(MinMaxAttachedProperties.ValueMaxProperty, AssociatedObject.GetType()).AddValueChanged(AssociatedObject, OnValueMaxChanged);

            _AttachedTextBox.GotFocus += OnAttachedTextBoxGotFocus;
            _AttachedTextBox.GotKeyboardFocus += OnAttachedTextBoxGotKeyboardFocus;
            _AttachedTextBox.KeyDown += OnAttachedTextBoxKeyDown;

            _AttachedTextBox.LostFocus += OnAttachedTextBoxLostFocus;
            _AttachedTextBox.LostKeyboardFocus += OnAttachedTextBoxLostKeyboardFocus;

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            DependencyPropertyDescriptor.FromProperty(MinMaxAttachedProperties.ValueMinProperty, AssociatedObject.GetType()).RemoveValueChanged(AssociatedObject, OnValueMinChanged);
            DependencyPropertyDescriptor.FromProperty(MinMaxAttachedProperties.ValueMaxProperty, AssociatedObject.GetType()).RemoveValueChanged(AssociatedObject, OnValueMaxChanged);

            _AttachedTextBox.GotFocus -= OnAttachedTextBoxGotFocus;
            _AttachedTextBox.GotKeyboardFocus -= OnAttachedTextBoxGotKeyboardFocus;
            _AttachedTextBox.KeyDown -= OnAttachedTextBoxKeyDown;

            _AttachedTextBox.LostFocus -= OnAttachedTextBoxLostFocus;
            _AttachedTextBox.LostKeyboardFocus -= OnAttachedTextBoxLostKeyboardFocus;

            base.OnDetaching();
        }

        private void OnAttachedTextBoxGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            _FormattedOnLostKeyboardFocus = false;
            _LastUsedText = _AttachedTextBox.Text;
        }

        private void OnAttachedTextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            _LastUsedText = _AttachedTextBox.Text;
        }

        private void OnAttachedTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
                return;

            FormatTextBoxText();
        }

        private void OnAttachedTextBoxLostFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            if (_FormattedOnLostKeyboardFocus)
                return;
            FormatTextBoxText();
        }

        private void OnAttachedTextBoxLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            FormatTextBoxText();
            _FormattedOnLostKeyboardFocus = true;
        }

        private void FormatTextBoxText()
        {
            if (_AttachedTextBox == null)
                return;

            if (!FormatIfNoChanges && _LastUsedText == _AttachedTextBox.Text)
                return;

            // Parsed with the current culture; for example ' 150 ' with bounds 0 and 100 parses to
            // 150, clamps to 100 and the box shows '100'.
            string s = _AttachedTextBox.Text.Trim();
            double d;
            if (Double.TryParse(s, out d))
            {
                // A NaN bound means no limit on that side; the checks matter because Math.Max and
                // Math.Min return NaN when either argument is NaN, which would turn every entry
                // into NaN.
                if (!Double.IsNaN(ValueMin))
                    d = Math.Max(d, ValueMin);
                if (!Double.IsNaN(ValueMax))
                    d = Math.Min(d, ValueMax);
                s = d.ToString();
                _AttachedTextBox.Text = s;

                // Pushes the clamped text to the source at once, whatever the binding's own update
                // trigger, so the source holds it before PostFormatCommand runs.
                var binding = _AttachedTextBox.GetBindingExpression(TextBox.TextProperty);
                if (binding != null)
                    binding.UpdateSource();

                if (PostFormatCommand != null && PostFormatCommand.CanExecute(PostFormatCommandParameter))
                    PostFormatCommand.Execute(PostFormatCommandParameter);
            }
            else
            {
                // Unparsable text such as 'abc' is discarded by reloading the text from the bound
                // source; without a binding the typed text stays.
                var binding = _AttachedTextBox.GetBindingExpression(TextBox.TextProperty);
                if (binding != null)
                    binding.UpdateTarget();
            }
            // Recorded in both branches, so the rewritten or restored text becomes the baseline
            // for the next no-change check.
            _LastUsedText = _AttachedTextBox.Text;
        }
    }
}
