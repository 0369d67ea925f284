/*
 * Up and down buttons that step the number shown in an external TextBox, assigned through the
 * TextBox property, instead of holding a value of their own. The inner UpDownButtons in the XAML
 * bind to the two commands here, which call AdjustValue with +1 or -1. The limits come from the
 * min/max attached properties on that TextBox. They are read once in OnApplyTemplate and refreshed
 * through change notifiers whenever the attached values change. After a step, the new text is
 * written and the TextBox's Text binding is pushed to its source, so TextBox must be set before
 * the template is applied.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFCommonControls.AttachedBehaviors;
using WPFCommonViewModel.Command;

namespace WPFCommonControls
{
    /// <summary>
    /// Interaction logic for NumericUpDownButtons.xaml
    /// </summary>
    public partial class NumericUpDownButtons
    {
        /// <summary>
        /// These watch the TextBox's attached min and max so that ValueMin and ValueMax follow
        /// later changes; both are created in OnApplyTemplate.
        /// </summary>
        private PropertyChangeNotifier _ValueMinNotifier;
        private PropertyChangeNotifier _ValueMaxNotifier;

        public static readonly DependencyProperty TextBoxDependencyProperty =
            DependencyProperty.Register("TextBox", typeof(TextBox), typeof(NumericUpDownButtons),
                new FrameworkPropertyMetadata((PropertyChangedCallback)(null)));

        public TextBox TextBox
        {
            get => (TextBox)GetValue(TextBoxDependencyProperty);
            set => SetValue(TextBoxDependencyProperty, value);
        }

        /// <summary>
        /// Normal increment per click; the default is 1.
        /// </summary>
        public static readonly DependencyProperty StepDependencyProperty =
            DependencyProperty.Register("Step", typeof(double), typeof(NumericUpDownButtons),
                new FrameworkPropertyMetadata(1.0));

        public double Step
        {
            get => (double)GetValue(StepDependencyProperty);
            set => SetValue(StepDependencyProperty, value);
        }

        /// <summary>
        /// Increment used while either Shift key is held. The default of 0 turns it off, so Shift
        /// clicks fall back to Step.
        /// </summary>
        public static readonly DependencyProperty ShiftStepDependencyProperty =
            DependencyProperty.Register("ShiftStep", typeof(double), typeof(NumericUpDownButtons),
                new FrameworkPropertyMetadata(0.0));

        public double ShiftStep
        {
            get => (double)GetValue(ShiftStepDependencyProperty);
            set => SetValue(ShiftStepDependencyProperty, value);
        }

        /// <summary>
        /// Lower limit for AdjustValue; it stays 0 until OnApplyTemplate copies it from the
        /// TextBox.
        /// </summary>
        public double ValueMin { get; private set; }
        private void OnValueMinChanged(object sender, EventArgs e)
        {
            // Re-reads the attached value only while a TextBox is set; otherwise the previous
            // limit is kept.
            if(TextBox != null)
                ValueMin = MinMaxAttachedProperties.GetValueMin(TextBox);
        }

        public double ValueMax { get; private set; }
        private void OnValueMaxChanged(object sender, EventArgs e)
        {
            if (TextBox != null)
                ValueMax = MinMaxAttachedProperties.GetValueMax(TextBox);
        }

        public NumericUpDownButtons()
        {
            InitializeComponent();
        }

        public override void OnApplyTemplate()
        {
            ValueMin = MinMaxAttachedProperties.GetValueMin(this.TextBox);
            ValueMax = MinMaxAttachedProperties.GetValueMax(this.TextBox);
            _ValueMinNotifier = new PropertyChangeNotifier(TextBox, MinMaxAttachedProperties.ValueMinProperty);
            _ValueMinNotifier.ValueChanged += this.OnValueMinChanged;
            _ValueMaxNotifier = new PropertyChangeNotifier(TextBox, MinMaxAttachedProperties.ValueMaxProperty);
            _ValueMaxNotifier.ValueChanged += this.OnValueMaxChanged;
        }

        #region UpButtonClicked Command

        private ICommand _UpButtonClickedCommand;
        public ICommand UpButtonClickedCommand
        {
            get
            {
                // Created on first access and then cached. The can-execute delegate always returns
                // true, so the command never disables the button.
                return _UpButtonClickedCommand ?? (_UpButtonClickedCommand = new RelayCommand(
                    this.UpButtonClicked,
                    () => { return true; }));
            }
        }

        protected void UpButtonClicked()
        {
            this.AdjustValue(1);
        }

        #endregion UpButtonClicked Command

        #region DownButtonClicked Command

        private ICommand _DownButtonClickedCommand;
        public ICommand DownButtonClickedCommand
        {
            get
            {
                return _DownButtonClickedCommand ?? (_DownButtonClickedCommand = new RelayCommand(
                    this.DownButtonClicked,
                    () => { return true; }));
            }
        }

        protected void DownButtonClicked()
        {
            this.AdjustValue(-1);
        }

        #endregion DownButtonClicked Command

        /// <summary>
        /// Pushes the edited Text to the bound source at once instead of waiting for the binding's
        /// own trigger. Nothing happens if Text has no binding.
        /// </summary>
        private void UpdateBindingSource()
        {
            if (TextBox == null)
                return;

            var beItem = TextBox.GetBindingExpression(TextBox.TextProperty);
            beItem?.UpdateSource();
        }

        /// <summary>
        /// The multiplier is +1 or -1 from the command handlers and sets the direction of the step.
        /// </summary>
        private void AdjustValue(double multiplier)
        {
            if (TextBox == null)
                return;


            // If the text does not parse, numericValue is 0 and the step starts from 0.
            double.TryParse(TextBox.Text, out double numericValue);
            // Left SHIFT is 116
            // Right SHIFT is 117
            double adjustment = ((ShiftStep != 0) && ( Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))) ?
                ShiftStep : Step;
            // Clamps the result to [ValueMin, ValueMax]. Example: text 5, ShiftStep 10, Shift held
            // and ValueMax 12 gives 5 + 10 = 15, which is clamped to 12.
            var targetValue = Math.Min(
                Math.Max(numericValue + adjustment * multiplier, ValueMin),
                ValueMax);

            // Skips the write when clamping left the value unchanged, such as pressing up while
            // already at ValueMax, so no binding update is sent.
            if (numericValue == targetValue)
                return;
            TextBox.Text = targetValue.ToString();
            UpdateBindingSource();
        }
    }
}
