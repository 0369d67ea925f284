/*
 * Declares two attached double properties that hold the lower and upper limits a text box's typed
 * number must fall within, with static get and set accessors for XAML. The defaults
 * double.MinValue and double.MaxValue mean that side is unbounded, and the validation rule
 * compares against these exact values when it chooses its message.
 */
using System.Windows;
using NeverTranslateNS;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Class that contains the Min/Max attached properties
    /// </summary>
    public static class MinMaxAttachedProperties
    {
        /// <summary>
        /// Identifies the ValueMin dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueMinProperty =
            DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("ValueMin"), typeof(double), typeof(MinMaxAttachedProperties), new FrameworkPropertyMetadata(double.MinValue));

        /// <summary>
        /// Identifies the ValueMax dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueMaxProperty =
            DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("ValueMax"), typeof(double), typeof(MinMaxAttachedProperties), new FrameworkPropertyMetadata(double.MaxValue));

        /// <summary>
        /// Sets the lower value for range-based validation. Used with MinMaxNumberValidationRuleTextBoxBehavior.
        /// </summary>
        public static void SetValueMin(UIElement element, double value)
        {
            // Any value other than double.MinValue marks the lower side as bounded; setting
            // exactly double.MinValue makes it unbounded again.
            element.SetValue(ValueMinProperty, value);
        }
        /// <summary>
        /// Gets the lower value for range-based validation. Used with MinMaxNumberValidationRuleTextBoxBehavior.
        /// </summary>
        public static double GetValueMin(UIElement element)
        {
            // Returns double.MinValue when the element never had a lower limit set.
            return (double)element.GetValue(ValueMinProperty);
        }

        /// <summary>
        /// Sets the upper value for range-based validation. Used with MinMaxNumberValidationRuleTextBoxBehavior.
        /// </summary>
        public static void SetValueMax(UIElement element, double value)
        {
            // Any value other than double.MaxValue marks the upper side as bounded.
            element.SetValue(ValueMaxProperty, value);
        }
        /// <summary>
        /// Gets the upper value for range-based validation. Used with MinMaxNumberValidationRuleTextBoxBehavior.
        /// </summary>
        public static double GetValueMax(UIElement element)
        {
            // Returns double.MaxValue when no upper limit was set, which the validation rule reads
            // as having no upper bound.
            return (double)element.GetValue(ValueMaxProperty);
        }

    }
}
