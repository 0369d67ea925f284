/*
 * Animates a drawer that slides up and down. When IsExpanded changes, the element's
 * TranslateTransform Y is animated between zero and minus its height. An optional
 * ContainingStackPanel's Height is animated between zero and that height, so content around it
 * moves with the drawer. OnSizeChanged installs a fresh TranslateTransform whenever the desired
 * size changes and snaps the container to the matching height, and that transform is what the
 * change handler later animates. The original RenderTransform is saved on attach and put back on
 * detach, and both animations share the duration and easing dependency properties.
 */
namespace SnagitCommonDotNet.Behaviors
{
    using System;
    using System.Windows;
    using System.Windows.Interactivity;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Creates a a behavior that takes in and creates an animation for an expander that goes up and down rather than left and right
    /// </summary>
    internal class DrawerStyleExpanderBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// The animation duration property
        /// </summary>
        public static readonly DependencyProperty AnimationDurationProperty = DependencyProperty.Register(
            nameof(AnimationDuration),
            typeof(TimeSpan),
            typeof(DrawerStyleExpanderBehavior),
            new PropertyMetadata(TimeSpan.FromMilliseconds(200))
        );
        
        /// <summary>
        /// The containing stack panel property
        /// </summary>
        public static readonly DependencyProperty ContainingStackPanelProperty = DependencyProperty.Register(
            nameof(ContainingStackPanel),
            typeof(FrameworkElement),
            typeof(DrawerStyleExpanderBehavior)
        );

        /// <summary>
        /// The easing function property
        /// </summary>
        public static readonly DependencyProperty EasingFunctionProperty = DependencyProperty.Register(
            nameof(EasingFunction),
            typeof(IEasingFunction),
            typeof(DrawerStyleExpanderBehavior)
        );

        /// <summary>
        /// The is expanded property
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
            nameof(IsExpanded),
            typeof(bool),
            typeof(DrawerStyleExpanderBehavior),
            new PropertyMetadata(false, OnIsExpandedChanged)
        );

        /// <summary>
        /// Backup of the render transform the associated object had before the behavior was attached.
        /// </summary>
        private Transform _oldTransform = null;
        
        /// <summary>
        /// Stores the current size of the drawer being expanded.
        /// </summary>
        private Size _currentSize = new Size(0, 0);

        /// <summary>
        /// Gets or sets the animation duration.
        /// </summary>
        public TimeSpan AnimationDuration
        {
            get => (TimeSpan)GetValue(AnimationDurationProperty);
            set => SetValue(AnimationDurationProperty, value);
        }

        /// <summary>
        /// Gets or sets the containing stack panel.
        /// </summary>
        public FrameworkElement ContainingStackPanel
        {
            get => (FrameworkElement)GetValue(ContainingStackPanelProperty);
            set => SetValue(ContainingStackPanelProperty, value);
        }

        /// <summary>
        /// Gets or sets the easing function.
        /// </summary>
        public IEasingFunction EasingFunction
        {
            get => (IEasingFunction)GetValue(EasingFunctionProperty);
            set => SetValue(EasingFunctionProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        /// <summary>
        /// Called when [is expanded changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnIsExpandedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((DrawerStyleExpanderBehavior)sender).OnIsExpandedChanged();
        }

        /// <summary>
        /// Called when [is translated changed].
        /// </summary>
        private void OnIsExpandedChanged()
        {
            // Nothing animates until the element carries a TranslateTransform, which OnSizeChanged
            // installs, so an IsExpanded change before the first size change is ignored.
            if (!(AssociatedObject?.RenderTransform is TranslateTransform translateTransform))
                return;

            var duration = new Duration(AnimationDuration);

            // Drawer animation
            var yTransform = new DoubleAnimation(IsExpanded ? 0.0d : AssociatedObject.ActualHeight * -1, duration)
            {
                EasingFunction = EasingFunction
            };
            // The drawer animation has only a target value, so WPF starts it from the current
            // animated Y, and a toggle in mid-slide reverses smoothly from where the drawer is.
            translateTransform.BeginAnimation(TranslateTransform.YProperty, yTransform);
            
            // Containing animation.
            if (ContainingStackPanel != null)
            {
                // Example: with ActualHeight 120, expanding animates Height from 0 to 120 and
                // collapsing from 120 to 0. Unlike the drawer animation, explicit start values
                // make a toggle in mid-animation restart from the end point.
                var containingHt = new DoubleAnimation(
                    IsExpanded ? 0.0d : AssociatedObject.ActualHeight,
                    IsExpanded ? AssociatedObject.ActualHeight : 0.0d,
                    duration)
                {
                    EasingFunction = EasingFunction
                };
                ContainingStackPanel.BeginAnimation(FrameworkElement.HeightProperty, containingHt);
            }
        }

        /// <summary>
        /// Called after the behavior is attached to the associated object.
        /// </summary>
        protected override void OnAttached()
        {
            // Kept so OnDetaching can restore whatever transform the element had, because
            // OnSizeChanged replaces it with its own.
            _oldTransform = AssociatedObject.RenderTransform;
            AssociatedObject.SizeChanged += OnSizeChanged;

            base.OnAttached();
        }

        /// <summary>
        /// Called when [detaching].
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.RenderTransform = _oldTransform;
            AssociatedObject.SizeChanged -= OnSizeChanged;

            base.OnDetaching();
        }

        /// <summary>
        /// Called when expander height changed, animate to it instantly.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The event arguments.</param>
        private void OnSizeChanged(object sender, EventArgs eventArgs)
        {
            // DesiredSize is compared, not the size reported by the event. When it is unchanged,
            // the current transform and any running animation are left alone.
            if (AssociatedObject.DesiredSize == _currentSize)
                return;

            // Recording the size first makes later SizeChanged events for the same desired size
            // return early. The zero-length container animation holds its final value, so the
            // container keeps that height until the next animation replaces it.
            _currentSize = AssociatedObject.DesiredSize;
            // transform it down so it is hidden behind the "card" below it, prevent overlap
            AssociatedObject.RenderTransform = new TranslateTransform(
                0,
                IsExpanded ? 0.0d : AssociatedObject.DesiredSize.Height * -1.0d);
           
            // animate the container to the new size (instantly - 0) without anything crazy
            ContainingStackPanel?.BeginAnimation(FrameworkElement.HeightProperty, 
                new DoubleAnimation(
                    0,
                    IsExpanded ? AssociatedObject.DesiredSize.Height : 0.0d,
                    TimeSpan.Zero));
        }
    }
}
