/*
 * Declares a content-area control whose two brush settings are dependency properties, so they can
 * be set, styled or bound from XAML. The CLR properties are thin wrappers over those properties
 * and hold no other state.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;

namespace Identity.Product.UI.Controls
{
    /// <summary>
    /// Interaction logic for ContentAreaControl.xaml
    /// </summary>
    [DebuggerDisplay("Name: {Name}")]
    public partial class ContentAreaControl
    {
        /// <summary>
        /// Unless a value is set, styled or bound, TextColor falls back to HotPink.
        /// </summary>
        public static readonly DependencyProperty TextColorProperty = DependencyProperty.Register("TextColor", typeof(Brush), typeof(ContentAreaControl), new PropertyMetadata(Brushes.HotPink));
        /// <summary>
        /// The metadata gives no default value, so for this reference type LinkColorOverride stays
        /// null until it is set.
        /// </summary>
        public static readonly DependencyProperty LinkColorOverrideProperty = DependencyProperty.Register("LinkColorOverride", typeof(Brush), typeof(ContentAreaControl), new PropertyMetadata());

        public ContentAreaControl()
        {
            InitializeComponent();
        }

        public Brush TextColor
        {
            get { return (Brush)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public Brush LinkColorOverride
        {
            get { return (Brush)GetValue(LinkColorOverrideProperty); }
            set { SetValue(LinkColorOverrideProperty, value); }
        }
    }
}
