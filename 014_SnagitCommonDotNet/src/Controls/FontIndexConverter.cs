/*
 * Maps a font family name to its position in a combo box's item collection and back, with -1
 * meaning no selection in both directions.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace SnagitCommonDotNet.Controls
{
    public class FontIndexConverter : IValueConverter
    {
        private readonly ItemCollection _collection;

        public FontIndexConverter(ItemCollection collection)
        {
            _collection = collection;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || (string)value == string.Empty)
            {
                return -1;
            }

            string valueString = (string)value;
            // IndexOf gives the first equal item, or -1 when the name is not listed.
            return _collection.IndexOf(valueString);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int index = (int)value;
            if (index == -1)
            {
                return string.Empty;
            }
            // Any other index is used as given and must lie within the collection.
            return _collection[index];
        }
    }
}
