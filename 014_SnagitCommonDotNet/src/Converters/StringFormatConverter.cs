/*
 * Formats a bound value with the StringFormat pattern. The pattern is a dependency property, so it
 * can itself be bound.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SnagitCommonDotNet.Converters
{
    public class StringFormatConverter : DependencyObject, IValueConverter
    {
        public static readonly DependencyProperty StringFormatProperty =
            DependencyProperty.Register("StringFormat", typeof(string), typeof(StringFormatConverter), new PropertyMetadata(string.Empty));

        public string StringFormat
        {
            get { return (string)GetValue(StringFormatProperty); }
            set { SetValue(StringFormatProperty, value); }
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is made a string before formatting, so a specifier such as {0:N2} has no
            // effect on it. Null becomes an empty string, and the empty default pattern gives an
            // empty result.
            return string.Format(StringFormat, value != null ? value.ToString() : string.Empty );
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
