using System;
using System.Windows;
using System.Windows.Controls;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonControls
{
    public class ResponsiveContentButton : Button
    {
        #region IsDroppable
        /// <summary>
        /// Identifies the IsDroppable dependency property
        /// </summary>
        public static readonly DependencyProperty IsDroppableProperty =
            DependencyProperty.RegisterAttached("IsDroppable", typeof(bool), typeof(ResponsiveContentButton),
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

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ResponsiveContentButton()
        {
            Loaded += ResponsiveContentButton_Loaded;
        }

        /// <summary>
        /// After the content is loaded, invalidate the measurement and build the
        /// version of the content without the children marked as 'IsDroppable'
        /// </summary>
        /// <param name="sender">Event source sender.</param>
        /// <param name="e">Event data e.</param>
        private void ResponsiveContentButton_Loaded(object sender, RoutedEventArgs e)
        {
            InvalidateMeasure();

            if (_responsiveContent == null || !ReferenceEquals(Content, _responsiveContent))
            {
                UpdateContentVersions();
            }
        }

        #endregion Constructor

        #region Content
        /// <summary>
        /// Handle a change in the content.
        /// </summary>
        /// <param name="oldContent">Old content.</param>
        /// <param name="newContent">New content.</param>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);

            UpdateContentVersions();
        }
        #endregion Content


        #region Content Versions
        private bool _isUpdatingContentInternally;
        private object _normalContent;
        private object _responsiveContent;

        private void UpdateContentVersions()
        {
            if (_isUpdatingContentInternally)
            {
                return;
            }

            _normalContent = Content;

            DependencyObject normaldependencyObject = _normalContent as DependencyObject;
            if (normaldependencyObject == null)
            {
                return;
            }

            DependencyObject responsiveContent = normaldependencyObject.Clone();
            
            foreach (FrameworkElement item in responsiveContent.FindChildrenInVisualTree<FrameworkElement>((DependencyObject dp) => { return GetIsDroppable(dp); }))
            {
                responsiveContent.RemoveChildFromVisualTree(item);
            }

            _responsiveContent = responsiveContent;
        }


        /// <summary>
        /// Measure the element using the provided constraints.
        /// If it fits within the constraints use the normal content, else use the
        /// alternative version of the content.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            if (_normalContent != null)
            {
                FrameworkElement fe = _normalContent is string ? fe = new TextBlock() { Text = _normalContent as string, Margin = Padding } : _normalContent as FrameworkElement;
                if (fe != null)
                {
                    fe.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                    Size measuredSize = fe.DesiredSize.ExpandBy(fe.Margin.Left + fe.Margin.Right, fe.Margin.Top + fe.Margin.Bottom);
                    if (measuredSize.FitsIn(constraint))
                    {
                        if (!ReferenceEquals(Content, _normalContent))
                        {
                            _isUpdatingContentInternally = true;
                            Content = _normalContent;
                            _isUpdatingContentInternally = false;
                        }
                    }
                    else
                    {
                        if (!ReferenceEquals(Content, _responsiveContent) && _responsiveContent != null)
                        {
                            _isUpdatingContentInternally = true;
                            Content = _responsiveContent;
                            _isUpdatingContentInternally = false;
                        }
                    }
                }
            }
            return base.MeasureOverride(constraint);
        }

        #endregion Content Versions
    }
}
