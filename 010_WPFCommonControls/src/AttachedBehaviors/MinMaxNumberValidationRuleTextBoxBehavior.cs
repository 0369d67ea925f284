/*
 * Attaches a number-range validation rule to a text box and takes its limits from the ValueMin and
 * ValueMax attached properties on the same element. CreateValidationRule builds the rule from the
 * limits in place at that moment. Two property-change notifiers set up on attach push later limit
 * changes into that same rule instance. The nested rule trims the text, parses it as a double and
 * accepts it only inside the inclusive range. Its error message comes from a resource chosen by
 * which bounds are set.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using CommonManagedRes;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Range-based NumberValidationRuleTextBoxBehavior that allows for setting minimum or maximum values that the user can enter in a textbox
    /// </summary>
    [PublicAPI]
    public class MinMaxNumberValidationRuleTextBoxBehavior : BaseValidationRuleTextBoxBehavior
    {
        private PropertyChangeNotifier _valueMinNotifier;
        private PropertyChangeNotifier _valueMaxNotifier;

        /// <summary>
        /// Does nothing while _validationRule holds no MinMaxNumberValidationRule. A limit change
        /// that arrives before the rule exists is still picked up, because CreateValidationRule
        /// reads the current values.
        /// </summary>
        private void OnValueMinChanged(object sender, EventArgs e)
        {
            if (_validationRule is MinMaxNumberValidationRule rule)
                rule.ValueMin = MinMaxAttachedProperties.GetValueMin(AssociatedObject);
        }

        private void OnValueMaxChanged(object sender, EventArgs e)
        {
            if (_validationRule is MinMaxNumberValidationRule rule)
                rule.ValueMax = MinMaxAttachedProperties.GetValueMax(AssociatedObject);
        }

        /// <summary>
        /// Creates the validation rule.
        /// </summary>
        /// <returns>The <see cref="ValidationRule"/></returns>
        protected override ValidationRule CreateValidationRule()
        {
            return new MinMaxNumberValidationRule
            {
                ValueMin = MinMaxAttachedProperties.GetValueMin(AssociatedObject),
                ValueMax = MinMaxAttachedProperties.GetValueMax(AssociatedObject),
            };
        }

        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            // Each notifier watches one attached property on the text box and calls its handler
            // whenever that value changes.
            _valueMinNotifier = new PropertyChangeNotifier(AssociatedObject, MinMaxAttachedProperties.ValueMinProperty);
            _valueMinNotifier.ValueChanged += OnValueMinChanged;

            _valueMaxNotifier = new PropertyChangeNotifier(AssociatedObject, MinMaxAttachedProperties.ValueMaxProperty);
            _valueMaxNotifier.ValueChanged += OnValueMaxChanged;

            base.OnAttached();
        }

        /// <summary>
        /// When overridden in a derived class, is invoked when the connection to the object is removed.
        /// </summary>
        protected override void OnDetaching()
        {
            // The null-conditional skips the unsubscribe when OnAttached never created the
            // notifier.
            _valueMinNotifier?.ValueChanged -= OnValueMinChanged;
            _valueMaxNotifier?.ValueChanged -= OnValueMaxChanged;

            base.OnDetaching();
        }

        /// <summary>
        /// Range based number validator that validates a number based on minimum or maximum values.
        /// </summary>
        /// <seealso cref="System.Windows.Controls.ValidationRule" />
        private class MinMaxNumberValidationRule : ValidationRule
        {
            /// <summary>
            /// Gets or sets the minimum value.
            /// </summary>
            public double ValueMin { get; set; }

            /// <summary>
            /// Gets or sets the maximum value.
            /// </summary>
            public double ValueMax { get; set; }

            /// <summary>
            /// When overridden in a derived class, performs validation checks on a value.
            /// </summary>
            /// <returns>
            /// A <see cref="T:System.Windows.Controls.ValidationResult" /> object.
            ///   </returns>
            /// <param name="value">The value from the binding target to check.</param><param name="cultureInfo">The culture to use in this rule.</param>
            public override ValidationResult Validate(object value, CultureInfo cultureInfo)
            {
                string text = ((string)value).Trim();
                string errorMessageFormat;
                // Message choice: both bounds set gives the combined text, and only the minimum
                // set gives the minimum text. In every other case, including when neither bound is
                // set, the maximum text is used.
                if (ValueMin != double.MinValue && ValueMax != double.MaxValue) errorMessageFormat = CommonManagedRes.WPFCommonControls.MinMaxValidationRuleText;
                else errorMessageFormat = ValueMin != double.MinValue ? CommonManagedRes.WPFCommonControls.MinValidationRuleText : CommonManagedRes.WPFCommonControls.MaxValidationRuleText;

                bool hasError = false;
                // Parsing uses the current thread culture, not the cultureInfo argument. The range
                // check is inclusive: with limits 1 and 10, "10" passes, while "10.5", "0" and
                // "abc" fail.
                if (double.TryParse(text, out double d))
                {
                    if (d < ValueMin || d > ValueMax) hasError = true;
                }
                else
                {
                    hasError = true;
                }

                // Whichever message was chosen, the format receives ValueMin as argument 0 and
                // ValueMax as argument 1.
                if (hasError) return new ValidationResult(false, string.Format(errorMessageFormat, ValueMin, ValueMax));
                return new ValidationResult(true, null);
            }
        }
    }
}
