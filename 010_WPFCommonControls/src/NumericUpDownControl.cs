/*
 * A templated integer spinner whose Value is kept between MinValue and MaxValue by coercion. The
 * up and down RepeatButtons from the template and the Up and Down arrow keys all add or subtract
 * one from Value. None of them check the limits; clamping is left to the coerce callback. Changing
 * either limit re-coerces Value so it stays inside the new range.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace WPFCommonControls
{
    [TemplatePart(Name = "PART_UpButton", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "PART_DownButton", Type = typeof(RepeatButton))]
    public class NumericUpDownControl : Control
    {
        private RepeatButton _upButton;
        private RepeatButton _downButton;

        /// <summary>
        /// Binds two-way by default, so a plain binding on Value writes the user's steps back to
        /// the source.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value",
            typeof(int),
            typeof(NumericUpDownControl),
            new FrameworkPropertyMetadata(0,
                OnValueChanged, OnCoerceValue) { BindsTwoWayByDefault = true });

        static NumericUpDownControl()
        {
            // Apply default style
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericUpDownControl),
                new FrameworkPropertyMetadata(typeof(NumericUpDownControl)));
        }

        /// <summary>
        /// A template without the named parts leaves the matching field null, and that button then
        /// has no click handling.
        /// </summary>
        public override void OnApplyTemplate()
        {
            _upButton = GetTemplateChild(NeverTranslateNS.NeverTranslateClass.NeverTranslate("PART_UpButton")) as RepeatButton;
            _downButton = GetTemplateChild(NeverTranslateNS.NeverTranslateClass.NeverTranslate("PART_DownButton")) as RepeatButton;

            if (_upButton != null)
                _upButton.Click += UpButton_Click;
            if (_downButton != null)
                _downButton.Click += DownButton_Click;
        }

        /// <summary>
        /// Handled in the preview phase, so the arrow keys step the value before an inner element
        /// such as the text box receives them. Marking the event handled keeps ordinary KeyDown
        /// handlers from reacting.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Up)
            {
                this.Value += 1;
                e.Handled = true;
            }
            else if (e.Key == Key.Down)
            {
                this.Value -= 1;
                e.Handled = true;
            }
            base.OnPreviewKeyDown(e);
        }

        private void DownButton_Click(object sender, RoutedEventArgs e)
        {
            this.Value -= 1;
        }

        private void UpButton_Click(object sender, RoutedEventArgs e)
        {
            this.Value += 1;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static object OnCoerceValue(DependencyObject d, object value)
        {
            var control = (NumericUpDownControl) d;
            // At a limit a step is coerced back, so 100 + 1 stays 100 in the default range. If the
            // limits cross, MaxValue wins: with MinValue 10 and MaxValue 5, any value becomes 5.
            var newValue = Math.Min(Math.Max((int) value, control.MinValue), control.MaxValue);
            return newValue;
        }

        public int Value
        {
            get => (int)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            "MinValue",
            typeof(int),
            typeof(NumericUpDownControl),
            new PropertyMetadata(0,
                MinMaxChanged));

        /// <summary>
        /// Shared by both limits. For example, with Value 50, lowering MaxValue to 30 sets Value to
        /// 30.
        /// </summary>
        private static void MinMaxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(ValueProperty);
        }

        public int MinValue
        {
            get => (int)GetValue(MinValueProperty);
            set => SetValue(MinValueProperty, value);
        }

        /// <summary>
        /// The default range is 0 to 100.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(
            "MaxValue",
            typeof(int),
            typeof(NumericUpDownControl),
            new PropertyMetadata(100,
                MinMaxChanged));

        public int MaxValue
        {
            get => (int)GetValue(MaxValueProperty);
            set => SetValue(MaxValueProperty, value);
        }
    }
}
