using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonControls
{
    public class ResponsiveContentControl : ContentControl
    {
        #region Properties

        #region IsDroppable
        /// <summary>
        /// Identifies the IsDroppable dependency property
        /// </summary>
        public static readonly DependencyProperty IsDroppableProperty =
            DependencyProperty.RegisterAttached($"IsDroppable", typeof(bool), typeof(ResponsiveContentControl),
                new PropertyMetadata(false));

        /// <summary>
        /// Gets the value of attached property IsDroppable on a given
        /// source.
        /// </summary>
        /// <param name="d">Dependency object target</param>
        /// <returns>Value of the attached property</returns>
        public static bool GetIsDroppable(DependencyObject d)
        {
            return (bool)d.GetValue(IsDroppableProperty);
        }

        /// <summary>
        /// Sets the value of attached property IsDroppable on a given
        /// source.
        /// </summary>
        /// <param name="d">Dependency object target</param>
        /// <param name="value">Value of the attached property</param>
        public static void SetIsDroppable(DependencyObject d, bool value)
        {
            d.SetValue(IsDroppableProperty, value);
        }
        #endregion IsDroppable

        #endregion Properties


        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ResponsiveContentControl()
        {
            Loaded += ResponsiveContentControl_Loaded;
        }

        /// <summary>
        /// After the content is loaded, find all children in visual tree that meet the
        /// criteria of 'IsDroppable' and set their visibility accordingly
        /// </summary>
        /// <param name="sender">Event source sender.</param>
        /// <param name="e">Event data e.</param>
        private void ResponsiveContentControl_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateDroppableChildren();
            InvalidateMeasure();
        }


        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);

            UpdateDroppableChildren();
        }
        #endregion Constructor


        private void UpdateDroppableChildren()
        {
            _droppableChildren = this.FindChildrenInVisualTree<FrameworkElement>((DependencyObject dp) => { return GetIsDroppable(dp); });
        }


        /// <summary>
        /// On measureing the size, first show all possible droppable elements and measure the size. If this itemsize doesn't fit
        /// within the constraint hide all candidates, else show them
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            if (Content is FrameworkElement fe)
            {
                foreach (FrameworkElement frameworkElement in _droppableChildren)
                {
                    frameworkElement.Visibility = Visibility.Visible;
                }

                fe.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                Size measuredSize = fe.DesiredSize.ExpandBy(fe.Margin.Left + fe.Margin.Right, fe.Margin.Top + fe.Margin.Bottom);
                if (!measuredSize.FitsIn(constraint))
                {
                    foreach (FrameworkElement frameworkElement in _droppableChildren)
                    {
                        frameworkElement.Visibility = Visibility.Collapsed;
                    }
                }
            }
            return base.MeasureOverride(constraint);
        }
        private List<FrameworkElement> _droppableChildren = default!;
    }
}
