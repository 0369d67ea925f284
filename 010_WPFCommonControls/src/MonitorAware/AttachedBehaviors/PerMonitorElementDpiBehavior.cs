/*
 * Scales a framework element to the DPI of the monitor it is shown on. After loading and after
 * every layout pass, it asks DpiChecker for the DPI at the element's own screen position or at a
 * chosen point, and maps that DPI to a Scale value. Only when that value changes does it store it
 * on the element and replace the element's LayoutTransform with a matching scale transform. On
 * attach it also merges a shared DPI resource dictionary into the element's resources, once.
 */
namespace MonitorAware.AttachedBehaviors
{
    using System.Windows;
    using Microsoft.Xaml.Behaviors;
    using System;
    using System.Linq;
    using global::MonitorAware.Models;
    using NeverTranslateNS;
    using Scale = global::MonitorAware.MonitorAware.Models.Scale;

    /// <summary>A Behavior that will monitor the DPI of the monitor a <see cref="FrameworkElement"/> is displayed on.</summary>
    /// <remarks>Observables Update Only on LayoutTransform, and it's Children.</remarks>
    [TypeConstraint(typeof(UIElement))]
    public class PerMonitorElementDpiBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// The default of (+∞, +∞) means no point is chosen, so the element's own screen location
        /// decides the DPI.
        /// </summary>
        public static readonly DependencyProperty DpiPointToCheckProperty = DependencyProperty.Register(nameof(DpiPointToCheck), typeof(Point), typeof(PerMonitorElementDpiBehavior), new PropertyMetadata(new Point(double.PositiveInfinity, double.PositiveInfinity)));

        public Point DpiPointToCheck
        {
            get => (Point)GetValue(DpiPointToCheckProperty);
            set => SetValue(DpiPointToCheckProperty, value);
        }

        /// <inheritdoc/>
        protected override void OnAttached()
        {
            base.OnAttached();

            // One handler serves both events, so the element is checked when it loads as well as
            // after each layout pass.
            this.AssociatedObject.Loaded += this.AssociatedObject_LayoutUpdated;
            this.AssociatedObject.LayoutUpdated += this.AssociatedObject_LayoutUpdated;

            var resource = new ResourceDictionary
            {
                Source = new Uri(NeverTranslateClass.NeverTranslate("/WPFCommonControls;component/MonitorAware/Views/DpiResourceDictionary.xaml"), UriKind.Relative),
            };

            // Comparing Source URIs keeps the dictionary from being merged twice when a behavior
            // attaches again to the same element.
            if (!this.AssociatedObject.Resources.MergedDictionaries.Any(dictionary => dictionary.Source == resource.Source))
            {
                this.AssociatedObject.Resources.MergedDictionaries.Add(resource);
            }
        }

        private void AssociatedObject_LayoutUpdated(object sender, EventArgs e)
        {
            // The element's position is used only when both coordinates are +∞; a point with just
            // one infinite coordinate still goes to GetDpiFromWindowPoint.
            var dpi = double.IsPositiveInfinity(this.DpiPointToCheck.X) && double.IsPositiveInfinity(this.DpiPointToCheck.Y)
                ? DpiChecker.GetDpiFromElementOnScreen(this.AssociatedObject)
                : DpiChecker.GetDpiFromWindowPoint(this.AssociatedObject, this.DpiPointToCheck);

            if (dpi.HasValue)
            {
                var currentScale = (Scale)this.AssociatedObject.GetValue(Scale.ScaleProperty);
                var scale = DpiChecker.GetScaleFromMonitorDpi(dpi.Value);

                // A new LayoutTransform causes another layout pass and so another call to this
                // handler. This check stops the repeat once the stored scale matches.
                if (scale != currentScale)
                {
                    this.AssociatedObject.SetValue(Scale.ScaleProperty, scale);
                    this.AssociatedObject.LayoutTransform = DpiChecker.GetScaleTransformFromMonitorDpi(dpi.Value);
                }
            }
        }

        /// <inheritdoc/>
        protected override void OnDetaching()
        {
            base.OnDetaching();

            if (this.AssociatedObject == null)
            {
                return;
            }

            this.AssociatedObject.Loaded -= this.AssociatedObject_LayoutUpdated;
            this.AssociatedObject.LayoutUpdated -= this.AssociatedObject_LayoutUpdated;
        }
    }
}
