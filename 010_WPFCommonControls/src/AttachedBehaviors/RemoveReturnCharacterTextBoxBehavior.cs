/*
 * Caps a text box's length at MaxCharLimit characters and leaves carriage returns out of the
 * count. After every change the text and caret are remembered. An edit that goes over the limit is
 * undone by restoring that snapshot, and selection changes keep the stored caret position current.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// Behavior for the TextBox control that limits the number of characters the user can enter, not counting carriage returns. Text that would exceed the limit, such as a pasted block, is reverted.
    /// </summary>
    /// <seealso cref="Microsoft.Xaml.Behaviors.Behavior{System.Windows.Controls.TextBox}" />
    public sealed class RemoveReturnCharacterTextBoxBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// The maximum character limit dependency property
        /// </summary>
        public static readonly DependencyProperty MaxCharLimitProperty =
            DependencyProperty.Register(nameof(MaxCharLimit), typeof(int), typeof(RemoveReturnCharacterTextBoxBehavior), new PropertyMetadata(0));

        /// <summary>
        /// Holds the last accepted text; together with the caret index below, it is what an
        /// over-limit edit is rolled back to.
        /// </summary>
        private string _oldTextValue = "";
        private int _oldCursorIndex;

        /// <summary>
        /// Gets or sets maximum number of allowed characters
        /// </summary>
        public int MaxCharLimit
        {
            get => (int)GetValue(MaxCharLimitProperty);
            set => SetValue(MaxCharLimitProperty, value);
        }

        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.TextChanged += AssociatedObjectOnTextChanged;
            AssociatedObject.SelectionChanged += AssociatedObjectOnSelectionChanged;
        }

        /// <summary>
        /// When overridden in a derived class, is invoked when the connection to the object is removed.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.TextChanged -= AssociatedObjectOnTextChanged;
            AssociatedObject.SelectionChanged -= AssociatedObjectOnSelectionChanged;
        }

        private void AssociatedObjectOnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Only "\r" is removed, so "ab\r\ncd" counts as 5 and passes a limit of 5. With the
            // default limit of 0, any text containing other characters is reverted.
            if (AssociatedObject.Text.Replace("\r", "").Length > MaxCharLimit)
            {
                // The handler unhooks itself while restoring, because setting Text raises
                // TextChanged again and would re-run this check.
                AssociatedObject.TextChanged -= AssociatedObjectOnTextChanged;
                AssociatedObject.Text = _oldTextValue;
                AssociatedObject.CaretIndex = _oldCursorIndex;
                AssociatedObject.TextChanged += AssociatedObjectOnTextChanged;
            }

            _oldTextValue = AssociatedObject.Text;
            _oldCursorIndex = AssociatedObject.CaretIndex;
        }

        private void AssociatedObjectOnSelectionChanged(object sender, RoutedEventArgs e)
        {
            // Keeps the caret position from before the user typed, so a reverted edit puts the
            // caret back where it was.
            _oldCursorIndex = AssociatedObject.CaretIndex;
        }
    }
}
