/*
 * Reads two boolean registry config items once, when the behavior is attached. It then shows or
 * collapses the element depending on whether each item matches its expected value, with the two
 * results combined by AND or OR.
 */
using System.Windows;
using System.Windows.Interactivity;
using SnagitCommonDotNet.Registry;

namespace SnagitCommonDotNet.Behaviors
{
    /// <summary>
    /// Does an AND or OR comparison of 2 registry config values to determine the visibility of the associated
    /// UI element.
    /// </summary>
    public class DualRegistryConfigVisibilityBehavior : Behavior<UIElement>
    {
        public enum ComparisonType
        {
            And = 0,
            Or = 1
        }

        public BoolItem RegistryItem1 { get; set; }
        public BoolItem RegistryItem2 { get; set; }
        public ComparisonType Comparison { get; set; }
        /// <summary>
        /// The constructor sets both expected values to true, so by default an item counts as a
        /// match only when it reads true.
        /// </summary>
        public bool VisibleValue1 { get; set; }
        public bool VisibleValue2 { get; set; }

        public DualRegistryConfigVisibilityBehavior()
        {
            VisibleValue1 = true;
            VisibleValue2 = true;
        }

        protected override void OnAttached()
        {
            bool shouldShow;
            // For example, with Or, item 1 false and item 2 true, the default expected values make
            // only the second test true, so the element is shown.
            if (Comparison == ComparisonType.And)
            {
                shouldShow =
                    RegistryConfig.GetValue(RegistryItem1) == VisibleValue1 &&
                    RegistryConfig.GetValue(RegistryItem2) == VisibleValue2;
            }
            else // Or
            {
                shouldShow =
                    RegistryConfig.GetValue(RegistryItem1) == VisibleValue1 ||
                    RegistryConfig.GetValue(RegistryItem2) == VisibleValue2;
            }
            // Collapsed frees the element's layout space. The result is not recomputed if the
            // registry values change after attach.
            AssociatedObject.Visibility = shouldShow ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
