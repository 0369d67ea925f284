/*
 * Gives a TreeView a settable, two-way SelectedItem, which the control's own get-only property
 * cannot offer. A selection made in the tree flows out through SelectedItemChanged into the
 * dependency property. A value set from outside flows in through the property-changed callback,
 * which walks the generated item containers and marks the matching one selected. The equality
 * check before searching keeps the two directions from feeding each other endlessly.
 */
namespace SnagitCommonDotNet.Behaviors
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interactivity;

    /// <summary>
    /// Creates a behavior that binds a get-only selected item property in a tree view
    /// </summary>
    public class TreeViewSelectedItemBinding : Behavior<TreeView>
    {
        /// <summary>
        /// The selected item property
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(
                nameof(SelectedItem),
                typeof(object),
                typeof(TreeViewSelectedItemBinding),
                new PropertyMetadata(null, SelectedItemPropertyChanged));

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        /// <summary>
        /// Selecteds the item property changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="dependencyPropertyChangedEventArgs">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void SelectedItemPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            ((TreeViewSelectedItemBinding)dependencyObject).OnSelectedItemChanged();
        }

        /// <summary>
        /// Called when [selected item changed].
        /// </summary>
        private void OnSelectedItemChanged()
        {
            // When the change came from the tree itself, both values already match and nothing is
            // searched. The comparison is by reference, so only the same object instance counts as
            // already selected.
            if (AssociatedObject != null && AssociatedObject.SelectedItem != SelectedItem)
            {
                TrySelectItem(AssociatedObject.ItemContainerGenerator);
            }
        }

        /// <summary>
        /// Attempts to select the item specified by SelectedItem
        /// </summary>
        /// <param name="generator">The container generator.</param>
        /// <returns><c>true</c> if the selection was applied successfully, <c>false</c> otherwise.</returns>
        private bool TrySelectItem(ItemContainerGenerator generator)
        {
            // Depth-first walk over containers that already exist. Items without a generated
            // container, such as children of a node that was never expanded, are skipped and
            // cannot be selected this way.
            foreach (var nextItem in generator.Items)
            {
                var nextContainer = generator.ContainerFromItem(nextItem) as TreeViewItem;

                if (nextContainer == null)
                    continue;

                // Matches by reference on the container's DataContext rather than on the item
                // taken from the generator.
                if (nextContainer.DataContext == SelectedItem)
                {
                    nextContainer.IsSelected = true;
                    return true;
                }

                if (TrySelectItem(nextContainer.ItemContainerGenerator))
                    return true;
            }

            // When no generated container matches, false passes back up through every level, and
            // the tree's existing selection is left as it was.
            return false;
        }

        /// <summary>
        /// Raises the System.Windows.Interactivity.Behavior`1.Attached event. This method is invoked whenever System.Windows.Interactivity.Behavior`1.AssociatedObject is successfully set to a new value and after the actions in the System.Windows.Interactivity.Behavior`1.Attached event handlers have been executed.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.SelectedItemChanged += SelectedItemChangedHandler;
        }

        /// <summary>
        /// Raises the System.Windows.Interactivity.Behavior`1.Detaching event and actually
        ///             removes the attached behavior from the System.Windows.Interactivity.Behavior`1.AssociatedObject.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.SelectedItemChanged -= SelectedItemChangedHandler;
        }

        /// <summary>
        /// Selecteds the item changed handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedPropertyChangedEventArgs{System.Object}"/> instance containing the event data.</param>
        private void SelectedItemChangedHandler(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Writing the property here triggers the property-changed callback, which finds the
            // two values already equal and returns without searching.
            SelectedItem = AssociatedObject.SelectedItem;
        }
    }
}
