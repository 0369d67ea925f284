/*
 * Inverts visibility for one-way bindings: Visible becomes Collapsed, and anything else becomes
 * Visible.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SnagitCommonDotNet.Converters
{
    public class InvertVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, Hidden and non-Visibility values all fall through to Visible.
            if ((value as Visibility? ?? Visibility.Collapsed) == Visibility.Visible)
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
