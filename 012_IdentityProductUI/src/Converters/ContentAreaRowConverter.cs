/*
 * Turns a signed-in flag and a content element into a grid row index, so the element's row swaps
 * with sign-in state. Images and user controls get row 0 when signed in and row 1 when signed out,
 * and a viewbox gets the opposite row.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using NeverTranslateNS;

namespace Identity.Product.UI.Converters
{
    internal class ContentAreaRowConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.GetLength(0) != 2)
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("Expected two values were not met"));
            }

            bool signedIn = false;
            // If the flag's binding has not resolved, the user is treated as signed out. For
            // example, an unset flag with a Viewbox gives row 0, and with an Image it gives row 1.
            if (values[0] != DependencyProperty.UnsetValue)
            {
                signedIn = (bool)values[0];
            }

            if (values[1] is Image)
            {
                return signedIn ? 0 : 1;
            }

            if (values[1] is UserControl)
            {
                return signedIn ? 0 : 1;
            }

            if (values[1] is Viewbox)
            {
                return signedIn ? 1 : 0;
            }

            // Any element type other than the three above throws, so a new kind of content needs
            // its own branch here.
            throw new ArgumentException(NeverTranslateClass.NeverTranslate("Unknown control being used"));

        }

        /// <summary>
        /// The binding is one-way, so converting back is refused.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
