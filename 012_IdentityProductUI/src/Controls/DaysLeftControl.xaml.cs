/*
 * Declares a days-left control with two brush dependency properties, one for the day label and one
 * for the day count. Each property has a fixed default brush, and its CLR wrapper only reads or
 * writes the property.
 */
using System.Windows;
using System.Windows.Media;

namespace Identity.Product.UI.Controls
{
    /// <summary>
    /// Interaction logic for DaysLeftControl.xaml
    /// </summary>
    public partial class DaysLeftControl
    {
        /// <summary>
        /// This fixed RGB brush is registered once and shared by every instance that leaves
        /// DayLabelColor unset.
        /// </summary>
        public static readonly DependencyProperty DayLabelColorProperty = DependencyProperty.Register("DayLabelColor", typeof(Brush), typeof(DaysLeftControl), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0, 114, 207))));
        /// <summary>
        /// DaysColor defaults to black.
        /// </summary>
        public static readonly DependencyProperty DaysColorProperty = DependencyProperty.Register("DaysColor", typeof(Brush), typeof(DaysLeftControl), new PropertyMetadata(Brushes.Black));

        public DaysLeftControl()
        {
            InitializeComponent();
        }

        public Brush DayLabelColor
        {
            get { return (Brush)GetValue(DayLabelColorProperty); }
            set { SetValue(DayLabelColorProperty, value); }
        }

        public Brush DaysColor
        {
            get { return (Brush)GetValue(DaysColorProperty); }
            set { SetValue(DaysColorProperty, value); }
        }

    }
}
