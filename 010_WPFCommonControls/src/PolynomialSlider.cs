using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace WPFCommonControls
{
    public class PolynomialSlider : Slider
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PolynomialSlider()
        {   
            Loaded += PolynomialSliderLoaded;
            GotKeyboardFocus += OnGotFocusHandler;
            LostKeyboardFocus += OnLostFocusHandler;
        }

        private double _n = 2;
        public double N
        {
            get { return _n; }
            set { _n = value; }
        }

        /// <summary>
        /// Handles loading the slider
        /// </summary>
        /// <param name="sender">Event source snder.</param>
        /// <param name="e">Event data e.</param>
        private void PolynomialSliderLoaded(object sender, RoutedEventArgs e)
        {
            Minimum = FromPolynomialValue(PolynomialMinimum);
            Maximum = FromPolynomialValue(PolynomialMaximum);
            Value = FromPolynomialValue(PolynomialValue);
        }


        /// <summary>
        /// GotKeyboardFocus call back
        /// </summary>
        private void OnGotFocusHandler(object sender, RoutedEventArgs e)
        {
            HasFocus = true;
        }

        /// <summary>
        /// LostKeyboardFocus call back
        /// </summary>
        private void OnLostFocusHandler(object sender, RoutedEventArgs e)
        {
            HasFocus = false;
        }

        /// <summary>
        /// Identifies the PolynomialMinimum dependency property
        /// </summary>
        public static readonly DependencyProperty PolynomialMinimumProperty =
            DependencyProperty.Register($"PolynomialMinimum", typeof(double), typeof(PolynomialSlider),
                new PropertyMetadata(0.0, OnPolynomialMinimumChanged));
        
        
        /// <summary>
        /// Gets or sets the polynomial minimum value
        /// </summary>
        public double PolynomialMinimum
        {
            get { return (double)GetValue(PolynomialMinimumProperty); }
            set { SetValue(PolynomialMinimumProperty, value); }
        }

        /// <summary>
        /// Handles changes in the polynomial minimum value
        /// </summary>
        /// <param name="sender">Event source sender.</param>
        /// <param name="e">Event data e.</param>
        private static void OnPolynomialMinimumChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            PolynomialSlider slider = (PolynomialSlider)sender;
            slider.Minimum = slider.FromPolynomialValue((double)e.NewValue);
            slider.Maximum = slider.FromPolynomialValue(slider.PolynomialMaximum);
            
            //force an update in case the minimum has been modified without modifying the polynomial value
            slider._forceUpdateOfPolynomialValue = true;
            slider.UpdateSliderValue(slider.PolynomialValue);
            slider._forceUpdateOfPolynomialValue = false;
        }


        /// <summary>
        /// Identifies the PolynomialMaximum dependency property
        /// </summary>
        public static readonly DependencyProperty PolynomialMaximumProperty =
            DependencyProperty.Register($"PolynomialMaximum", typeof(double), typeof(PolynomialSlider),
                new PropertyMetadata(1.0, OnPolynomialMaximumChanged));

        /// <summary>
        /// Gets or sets the polynomial maximum value
        /// </summary>
        public double PolynomialMaximum
        {
            get { return (double)GetValue(PolynomialMaximumProperty); }
            set { SetValue(PolynomialMaximumProperty, value); }
        }

        /// <summary>
        /// Handles changes in the polynomial maximum value
        /// </summary>
        /// <param name="sender">Event source sender.</param>
        /// <param name="e">Event data e.</param>
        private static void OnPolynomialMaximumChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            PolynomialSlider slider = (PolynomialSlider)sender;
            slider.Maximum = slider.FromPolynomialValue((double)e.NewValue);
        }


        /// <summary>
        /// Identifies the PolynomialValue dependency property
        /// </summary>
        public static readonly DependencyProperty PolynomialValueProperty =
            DependencyProperty.Register($"PolynomialValue", typeof(double), typeof(PolynomialSlider),
                new PropertyMetadata(0.5, OnPolynomialValueChanged));

        /// <summary>
        /// Gets or sets the polynomial value
        /// </summary>
        public double PolynomialValue
        {
            get { return (double)GetValue(PolynomialValueProperty); }
            set { SetValue(PolynomialValueProperty, value); }
        }

        /// <summary>
        /// Handles changes in the polynomial value
        /// </summary>
        /// <param name="sender">Event source sender.</param>
        /// <param name="e">Event data e.</param>
        private static void OnPolynomialValueChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            PolynomialSlider slider = (PolynomialSlider)sender;
            slider.UpdateSliderValue((double)e.NewValue);
        }

        /// <summary>
        /// Updates the slider value taking the polynomial value into account
        /// </summary>
        /// <param name="polynomialValue">New polynomial value</param>
        private void UpdateSliderValue(double polynomialValue)
        {
            double newValue = FromPolynomialValue(polynomialValue);
            if (Double.IsNaN(newValue))
            {
                newValue = 0;
            }
            if (newValue != Value || _forceUpdateOfPolynomialValue)
            {
                Value = newValue;
            }
        }

        
        private bool _forceUpdateOfPolynomialValue;

        /// <summary>
        /// Identifies the HasFocus dependency property
        /// </summary>
        public static readonly DependencyProperty HasFocusProperty =
            DependencyProperty.Register($"HasFocus", typeof(bool), typeof(PolynomialSlider));    

        /// <summary>
        /// Gets or sets a value indicating whether this PolynomialSlider has focus
        /// </summary>
        public bool HasFocus
        {
            get { return (bool)GetValue(HasFocusProperty); }
            set { SetValue(HasFocusProperty, value); }
        }

        /// <summary>
        /// Converts the slider value to the exponentiated value by the polynomial N and
        /// sets the PolynomialValue property accordingly.
        /// </summary>
        /// <param name="oldValue">Slider value before a new one came in.</param>
        /// <param name="newValue">Slider value as newly reported by the Slider control.</param>
        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);

            if (_forceUpdateOfPolynomialValue)
            {
                return;
            }

            CheckForBindingsAndClear(ValueProperty);
            if (oldValue == newValue)
            {
                return;
            }
            PolynomialValue = ToPolynomialValue(newValue);
        }

        /// <summary>
        /// Checks if the minimum changes and if that property is bound
        /// remove those bindings.
        /// </summary>
        protected override void OnMinimumChanged(double oldMinimum, double newMinimum)
        {
            base.OnMinimumChanged(oldMinimum, newMinimum);

            CheckForBindingsAndClear(MinimumProperty);
        }

        /// <summary>
        /// Checks if the maximum changes and if that property is bound
        /// remove those bindings.
        /// </summary>
        protected override void OnMaximumChanged(double oldMaximum, double newMaximum)
        {
            base.OnMaximumChanged(oldMaximum, newMaximum);

            CheckForBindingsAndClear(MaximumProperty);
        }

        /// <summary>
        /// Converts the slider value to the exponentiated value by the polynomial N.
        /// </summary>
        /// <param name="newValue">Value as reported by the Slider control.</param>
        private double ToPolynomialValue(double newValue)
        {
            return Math.Pow(newValue, N) + PolynomialMinimum;
        }

        /// <summary>
        /// Converts the exponentiated value by the polynomial N to the slider value.
        /// </summary>
        /// <param name="y">PolynomialValue</param>
        /// <returns>The slider value.</returns>
        private double FromPolynomialValue(double y)
        {
            return Math.Pow(y - PolynomialMinimum, 1.0 / N);
        }


        /// <summary>
        /// Checks if a dependency Property has bindings and removes them if that is true.
        /// </summary>
        /// <param name="dependencyProperty">A dependency Property.</param>
        private void CheckForBindingsAndClear(DependencyProperty dependencyProperty)
        {
            if (dependencyProperty == null)
            {
                return;
            }

            if (!BindingOperations.IsDataBound(this, dependencyProperty))
            {
                return;
            }

            BindingOperations.ClearBinding(this, dependencyProperty);
        }

    }
}
