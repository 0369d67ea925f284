/*
 * Lets the user change a nullable DateTime by a fixed Increment with two repeat buttons or the Up
 * and Down arrow keys. The time is shown in a template TextBox through a binding back to this
 * control's Time, formatted with DateTimeFormat. OnApplyTemplate looks up the parts, wires the
 * buttons and creates the binding. A change of format rebuilds that binding if the text box
 * already exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using NeverTranslateNS;

namespace WPFCommonControls
{
    [TemplatePart(Name = "PART_UpButton", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "PART_DownButton", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "PART_TimeDisplay", Type = typeof(TextBox))]
    public class TimePicker : Control
    {
        /// <summary>
        /// Registered with a null default, but the constructor always sets a value, so Time is null
        /// only if a caller assigns null.
        /// </summary>
        public static readonly DependencyProperty TimeProperty =
            DependencyProperty.Register(nameof(Time), typeof(DateTime?), typeof(TimePicker), new PropertyMetadata((PropertyChangedCallback) null));

        /// <summary>
        /// Defaults to one minute; each button click and each arrow key press adds or subtracts
        /// exactly this span.
        /// </summary>
        public static readonly DependencyProperty IncrementProperty =
            DependencyProperty.Register(nameof(Increment), typeof(TimeSpan), typeof(TimePicker),
                new PropertyMetadata(TimeSpan.FromMinutes(1)));

        public static readonly DependencyProperty DateTimeFormatProperty =
            DependencyProperty.Register(nameof(DateTimeFormat), typeof(string), typeof(TimePicker),
                new PropertyMetadata(NeverTranslateClass.NeverTranslate("h:mm:ss tt"), OnDateTimeFormatChanged));

        private RepeatButton _upButton;
        private RepeatButton _downButton;
        private TextBox _displayTextBox;

        public DateTime? Time
        {
            get => (DateTime?) GetValue(TimeProperty);
            set => SetValue(TimeProperty, value);
        }

        public TimeSpan Increment
        {
            get => (TimeSpan) GetValue(IncrementProperty);
            set => SetValue(IncrementProperty, value);
        }

        public string DateTimeFormat
        {
            get => (string) GetValue(DateTimeFormatProperty);
            set => SetValue(DateTimeFormatProperty, value);
        }

        static TimePicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimePicker),
                new FrameworkPropertyMetadata(typeof(TimePicker)));
        }

        private static void OnDateTimeFormatChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((TimePicker) sender).CreateTextBlockBinding();
        }

        public TimePicker()
        {
            Time = DateTime.Now;
            // Removes only the whole seconds and keeps the fraction. For example, 10:42:37.250
            // becomes 10:42:00.250.
            Time = Time.Value.AddSeconds(-Time.Value.Second);
        }

        public override void OnApplyTemplate()
        {
            _upButton = GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_UpButton")) as RepeatButton;
            _downButton = GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_DownButton")) as RepeatButton;
            _displayTextBox = GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_TimeDisplay")) as TextBox;
            if (_upButton != null) _upButton.Click += UpButton_Click;
            if (_downButton != null) _downButton.Click += DownButton_Click;
            CreateTextBlockBinding();
        }

        /// <summary>
        /// Handled in the preview phase so the arrow keys change the time rather than reaching the
        /// text box. Marking them handled still lets the base implementation run.
        /// </summary>
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Up)
            {
                // When Time is null the lifted operator gives null, so the arrows leave it null.
                // Stepping past DateTime.MinValue or MaxValue throws ArgumentOutOfRangeException,
                // as it does in the button handlers.
                Time = Time + Increment;
                e.Handled = true;
            }
            else if (e.Key == System.Windows.Input.Key.Down)
            {
                Time = Time - Increment;
                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }

        private void DownButton_Click(object sender, RoutedEventArgs e)
        {
            Time = Time - Increment;
        }

        private void UpButton_Click(object sender, RoutedEventArgs e)
        {
            Time = Time + Increment;
        }

        /// <summary>
        /// Replaces the binding instead of editing it, because a WPF Binding cannot be changed
        /// after it has been used. Before the template supplies the text box it returns, and
        /// OnApplyTemplate creates the binding later.
        /// </summary>
        private void CreateTextBlockBinding()
        {
            if (_displayTextBox == null) return;
            // FindAncestor at level 1 resolves to the nearest TimePicker above the text box, which
            // is this control, so the text shows Time formatted with the current DateTimeFormat.
            var binding = new Binding(NeverTranslateClass.NeverTranslate("Time"))
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(TimePicker), 1),
                StringFormat = DateTimeFormat
            };
            _displayTextBox.SetBinding(TextBox.TextProperty, binding);
        }
    }
}
