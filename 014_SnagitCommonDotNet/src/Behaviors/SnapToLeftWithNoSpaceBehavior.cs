/*
 * Keeps an element centred inside Container until it is at least as wide as that container, then
 * aligns it left, so any overflow runs off the right side only. The check runs when Container is
 * set and on every LayoutUpdated of the associated element. It therefore follows width changes on
 * either side, as long as they cause a layout pass.
 */
namespace SnagitCommonDotNet.Behaviors
{
    using System;
    using System.Windows;
    using System.Windows.Interactivity;

    /// <summary>
	/// Behavior to handle when the element snaps to the left or the center based size.
	/// </summary>
	/// <seealso cref="System.Windows.Interactivity.Behavior{System.Windows.FrameworkElement}"/>
	public class SnapToLeftWithNoSpaceBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// The container property
        /// </summary>
        public static readonly DependencyProperty ContainerProperty = DependencyProperty.Register(
            nameof(Container),
            typeof(FrameworkElement),
            typeof(SnapToLeftWithNoSpaceBehavior),
            new PropertyMetadata(null, OnContainerChanged)
        );

		/// <summary>
		/// Gets or sets the container
		/// </summary>
		public FrameworkElement Container
        {
            get => (FrameworkElement)GetValue(ContainerProperty);
            set => SetValue(ContainerProperty, value);
        }

        /// <summary>
        /// Called when [container changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnContainerChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((SnapToLeftWithNoSpaceBehavior)sender).UpdateHorizontalAlignment();
        }

        /// <summary>
        /// Raises the System.Windows.Interactivity.Behavior`1.Attached event. This method is invoked whenever System.Windows.Interactivity.Behavior`1.AssociatedObject is successfully set to a new value and after the actions in the System.Windows.Interactivity.Behavior`1.Attached event handlers have been executed.
        /// </summary>
        protected override void OnAttached()
        {
            // LayoutUpdated fires after any layout pass, not only this element's own, so the
            // handler runs often. Assigning the same alignment again raises no property change.
            AssociatedObject.LayoutUpdated += OnLayoutUpdated;

            base.OnAttached();
        }

        /// <summary>
        /// Called when [layout updated].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            UpdateHorizontalAlignment();
        }

        /// <summary>
        /// Updates the horizontal alignment.
        /// </summary>
        private void UpdateHorizontalAlignment()
        {
            // Container can be set before the behavior is attached, while AssociatedObject is
            // still null. The first LayoutUpdated after attaching then applies the rule.
            if (AssociatedObject == null || Container == null)
                return;

            // Example: an element 300 wide in a 250-wide container gets Left, and one 200 wide
            // gets Center. Equal widths count as overflowing and give Left.
            AssociatedObject.HorizontalAlignment = 
                AssociatedObject.ActualWidth >= Container.ActualWidth ? HorizontalAlignment.Left : HorizontalAlignment.Center;
        }

        /// <summary>
        /// Raises the System.Windows.Interactivity.Behavior`1.Detaching event and actually
        ///             removes the attached behavior from the System.Windows.Interactivity.Behavior`1.AssociatedObject.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.LayoutUpdated -= OnLayoutUpdated;
            
            base.OnDetaching();
        }
    }
}
