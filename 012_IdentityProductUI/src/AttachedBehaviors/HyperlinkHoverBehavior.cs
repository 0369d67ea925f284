/*
 * Keeps a hyperlink's foreground and underline in step with its enabled state and the mouse. The
 * normal and hover brushes come from LinkColorOverride when it is set. Otherwise each brush is
 * read once from a resource dictionary and cached in its field, and the disabled brush always
 * comes from that dictionary. OnAttached paints the initial color and wires three handlers:
 * hovering underlines and recolors an enabled link, leaving restores the normal look, and enabling
 * or disabling recolors the link only while the pointer is outside it. Changing LinkColorOverride
 * repaints the link through the same brush properties.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Interactivity;
using System.Windows.Media;
using NeverTranslateNS;

namespace Identity.Product.UI.AttachedBehaviors
{
    internal class HyperlinkHoverBehavior : Behavior<Hyperlink>
    {
        /// <summary>
        /// Optional brush that replaces both the normal and the hover color, while the disabled
        /// color ignores it. Null means the dictionary brushes are used.
        /// </summary>
        public static readonly DependencyProperty LinkColorOverrideProperty =
            DependencyProperty.Register("LinkColorOverride", typeof(Brush),
                typeof(HyperlinkHoverBehavior), new PropertyMetadata(null, OnLinkColorOverrideChanged));

        /// <summary>
        /// When true, leaving the link no longer clears the underline, so after the first hover an
        /// enabled link stays underlined.
        /// </summary>
        public static readonly DependencyProperty PermanentUnderlineProperty =
            DependencyProperty.Register("PermanentUnderline", typeof(bool), typeof(HyperlinkHoverBehavior), new PropertyMetadata(false));

        /// <summary>
        /// These brushes are loaded lazily and never cleared once set, but the override is checked
        /// before them on every read.
        /// </summary>
        private Brush _foregroundBrush;

        private Brush _hoverBrush;

        private Brush _disabledBrush;

        protected override void OnAttached()
        {
            base.OnAttached();

            if (AssociatedObject == null)
                return;

            AssociatedObject.Foreground = AssociatedObject.IsEnabled ? ForegroundBrush : DisabledBrush;

            // Skipped while the pointer is over the link so the hover brush is not replaced; the
            // MouseLeave handler then applies whichever brush matches the current state.
            AssociatedObject.IsEnabledChanged += (sender, e) =>
            {
                if (!AssociatedObject.IsMouseOver)
                    AssociatedObject.Foreground = (bool)e.NewValue ? ForegroundBrush : DisabledBrush;
            };

            AssociatedObject.MouseEnter += (sender, e) =>
            {
                if (AssociatedObject.IsEnabled)
                {
                    AssociatedObject.TextDecorations = TextDecorations.Underline;
                    AssociatedObject.Foreground = HoverBrush;
                }
            };

            AssociatedObject.MouseLeave += (sender, e) =>
            {
                if (AssociatedObject.IsEnabled)
                {
                    if (!PermanentUnderline)
                        AssociatedObject.TextDecorations = null;

                    AssociatedObject.Foreground = ForegroundBrush;
                }
                else
                {
                    AssociatedObject.Foreground = DisabledBrush;
                }
            };
        }

        public Brush LinkColorOverride
        {
            get { return (Brush)GetValue(LinkColorOverrideProperty); }
            set { SetValue(LinkColorOverrideProperty, value); }
        }

        /// <summary>
        /// Before attachment AssociatedObject is null and nothing happens; OnAttached later picks
        /// up the override through ForegroundBrush. The hover brush is not reapplied here, even
        /// when the pointer is over the link.
        /// </summary>
        private static void OnLinkColorOverrideChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var hyperlinkHoverBehavior = d as HyperlinkHoverBehavior;
            if (hyperlinkHoverBehavior?.AssociatedObject != null)
            {
                hyperlinkHoverBehavior.AssociatedObject.Foreground =
                    hyperlinkHoverBehavior.AssociatedObject.IsEnabled ? hyperlinkHoverBehavior.ForegroundBrush : hyperlinkHoverBehavior.DisabledBrush;
            }
        }

        public bool PermanentUnderline
        {
            get { return (bool)GetValue(PermanentUnderlineProperty); }
            set { SetValue(PermanentUnderlineProperty, value); }
        }

        private Brush ForegroundBrush
        {
            get
            {
                if (LinkColorOverride != null)
                    return LinkColorOverride;

                if (_foregroundBrush == null)
                {
                    // Each first read builds a new ResourceDictionary from the pack URI. The
                    // lookup result is cast to SolidColorBrush, so a resource of another brush
                    // type throws InvalidCastException.
                    var resDictionary = new ResourceDictionary
                    {
                        Source = new Uri("/Identity-UI-Win;component/ResourceDictionaries/HyperlinkStyles.xaml".NeverTranslate(), UriKind.RelativeOrAbsolute)
                    };
                    _foregroundBrush = (SolidColorBrush)resDictionary["Identity.Hyperlink.Foreground".NeverTranslate()];
                }
                return _foregroundBrush;
            }
        }

        private Brush HoverBrush
        {
            get
            {
                if (LinkColorOverride != null)
                    return LinkColorOverride;

                if (_hoverBrush == null)
                {
                    var resDictionary = new ResourceDictionary
                    {
                        Source = new Uri("/Identity-UI-Win;component/ResourceDictionaries/HyperlinkStyles.xaml".NeverTranslate(), UriKind.RelativeOrAbsolute)
                    };
                    _hoverBrush = (SolidColorBrush)resDictionary["Identity.Hyperlink.HoverColor".NeverTranslate()];
                }
                return _hoverBrush;
            }
        }

        private Brush DisabledBrush
        {
            get
            {
                if (_disabledBrush == null)
                {
                    var resDictionary = new ResourceDictionary
                    {
                        Source = new Uri("/Identity-UI-Win;component/ResourceDictionaries/HyperlinkStyles.xaml".NeverTranslate(), UriKind.RelativeOrAbsolute)
                    };
                    _disabledBrush = (SolidColorBrush)resDictionary["Identity.Hyperlink.DisabledColor".NeverTranslate()];
                }
                return _disabledBrush;
            }
        }


    }
}
