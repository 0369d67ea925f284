/*
 * Adds a range check to a TextBox whose Text is data-bound. When the behavior attaches, it puts a
 * private ValidationRule into that binding's ValidationRules, and when it detaches it takes the
 * rule out again. The ValueMin and ValueMax dependency properties default to 0 and 100. They are
 * copied into the rule at attach time and again whenever either one changes, so limits that are
 * themselves bound keep the live rule current. The Text binding has to exist before the behavior
 * attaches, because that is the only point where the rule is created.
 */
using System;
using System.Collections.Generic;
using System.Windows.Interactivity;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace WPFCommonControls.AttachedBehaviors
{
    public class MinMaxValidationRuleBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// The default is 0.0; the change callback forwards each new value to the rule once one
        /// exists.
        /// </summary>
        public static readonly DependencyProperty ValueMinProperty =
            DependencyProperty.Register("ValueMin", typeof(double), typeof(MinMaxValidationRuleBehavior), new PropertyMetadata(0.0, OnValueMinChanged));

        public double ValueMin
        {
            get { return (double)GetValue(ValueMinProperty); }
            set { SetValue(ValueMinProperty, value); }
        }

        private static void OnValueMinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((MinMaxValidationRuleBehavior)sender).OnValueMinChanged();
        }

        /// <summary>
        /// Before attach, or when no binding was found, there is no rule, and the value waits in
        /// the dependency property until OnAttached copies it.
        /// </summary>
        private void OnValueMinChanged()
        {
            if (_validationRule != null)
            {
                _validationRule.ValueMin = ValueMin;
            }
        }


        public static readonly DependencyProperty ValueMaxProperty =
            DependencyProperty.Register("ValueMax", typeof(double), typeof(MinMaxValidationRuleBehavior), new PropertyMetadata(100.0, OnValueMaxChanged));

        public double ValueMax
        {
            get { return (double)GetValue(ValueMaxProperty); }
            set { SetValue(ValueMaxProperty, value); }
        }

        private static void OnValueMaxChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((MinMaxValidationRuleBehavior)sender).OnValueMaxChanged();
        }

        private void OnValueMaxChanged()
        {
            if (_validationRule != null)
            {
                _validationRule.ValueMax = ValueMax;
            }
        }





        private MinMaxNumberValidationRule _validationRule;
        
        protected override void OnAttached()
        {
            // GetBinding returns null when Text is not bound with a Binding, for example when it
            // is set directly; then no validation is added.
            Binding binding = BindingOperations.GetBinding(AssociatedObject, TextBox.TextProperty);
            if (binding != null)
            {
                _validationRule = new MinMaxNumberValidationRule()
                {
                    ValueMin = this.ValueMin,
                    ValueMax = this.ValueMax
                };


                binding.ValidationRules.Add(_validationRule);

            }

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            Binding binding = BindingOperations.GetBinding(this.AssociatedObject, TextBox.TextProperty);
            if (binding != null)
            {
                // This removes the same rule instance that OnAttached added, so only this
                // behavior's rule leaves the binding's rule list.
                binding.ValidationRules.Remove(_validationRule);
            }

            _validationRule = null;

            base.OnDetaching();
        }





        /// <summary>
        /// Accepts text that parses as a double within the inclusive range ValueMin..ValueMax. Both
        /// failure cases return the same message, formatted with the two limits.
        /// </summary>
        class MinMaxNumberValidationRule : ValidationRule
        {
            public double ValueMin
            {
                get;
                set;
            }

            public double ValueMax
            {
                get;
                set;
            }

            public override System.Windows.Controls.ValidationResult Validate(object value, CultureInfo cultureInfo)
            {
                string theString = (String)value;
                // Surrounding whitespace is dropped, so " 42 " is checked as 42.
                theString = theString.Trim();

                double theValue;
                // TryParse without a format provider uses the current culture rather than the
                // cultureInfo argument.
                if (double.TryParse(theString, out theValue))
                {
                    // With the defaults, 0 and 100 pass and 100.5 fails; text that does not parse,
                    // such as "abc", fails in the else branch instead.
                    if (theValue < ValueMin || theValue > ValueMax)
                    {
                        return new ValidationResult(false, String.Format(CommonManagedRes.WPFCommonControls.MinMaxValidationRuleText, ValueMin, ValueMax));
                    }
                }
                else
                {
                    return new ValidationResult(false, String.Format(CommonManagedRes.WPFCommonControls.MinMaxValidationRuleText, ValueMin, ValueMax));
                }

                return new ValidationResult(true, null);
            }
        }


    }
}
