/*
 * Extends MenuItem with a second content area, a ContentControl template part whose whole template
 * is supplied through the TagContentTemplate property. That template may arrive before or after
 * the control's own template is applied, so it is copied onto the part from OnApplyTemplate and
 * again from the property-changed callback, whichever runs once both exist. TagVisibility is a
 * separate property that defaults to Collapsed.
 */
using System.Windows;
using System.Windows.Controls;
using NeverTranslateNS;

namespace WPFCommonControls
{
    [TemplatePart(Name = "PART_ContentControl", Type = typeof(ContentControl))]
    public class TaggedMenuItem : MenuItem
    {
        /// <summary>
        /// Null before the template is applied or when the template has no ContentControl under the
        /// expected part name.
        /// </summary>
        private ContentControl _tagContentControl;
        public static readonly DependencyProperty TagContentTemplateProperty =
            DependencyProperty.Register("TagContentTemplate", typeof(ControlTemplate), typeof(TaggedMenuItem),
                new PropertyMetadata(null, OnTagContentTemplateChanged));


        public static readonly DependencyProperty TagVisibilityProperty = 
            DependencyProperty.Register(nameof(TagVisibility), typeof(Visibility), typeof(TaggedMenuItem),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

        static TaggedMenuItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TaggedMenuItem),
                new FrameworkPropertyMetadata(typeof(TaggedMenuItem)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _tagContentControl = GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_ContentControl")) as ContentControl;
            // Covers the case where TagContentTemplate was set before the template was applied,
            // when the change callback had no part to update.
            if (_tagContentControl != null && TagContentTemplate != null)
            {
                _tagContentControl.Template = TagContentTemplate;
            }
        }

        public ControlTemplate TagContentTemplate
        {
            get { return (ControlTemplate) GetValue(TagContentTemplateProperty); }
            set { SetValue(TagContentTemplateProperty, value); }
        }

        private static void OnTagContentTemplateChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((TaggedMenuItem)sender).OnTagContentTemplateChanged();
        }

        private void OnTagContentTemplateChanged()
        {
            // Setting TagContentTemplate back to null returns here, so the part keeps whatever
            // template it was last given.
            if (_tagContentControl == null || TagContentTemplate == null)
            {
                return;
            }
            _tagContentControl.Template = TagContentTemplate;
        }

        public Visibility TagVisibility
        {
            get => (Visibility) GetValue(TagVisibilityProperty);
            set => SetValue(TagVisibilityProperty, value);
        }
    }
}
