/*
 * Returns the largest double among the bound values, for either a single or a multi binding.
 * Entries that are not doubles are ignored, NaN entries are skipped, and 0 is returned when no
 * finite value is present.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace SnagitCommonDotNet.Converters
{
   public class MaxValueConverter : IValueConverter, IMultiValueConverter
   {
      public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         // The converter parameter becomes a second candidate only when it is a boxed double; a
         // plain string parameter from XAML is dropped by the OfType filter.
         return Convert(new object[] { value, parameter }, targetType, parameter, culture);
      }

      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
      {
         throw new NotSupportedException();
      }

      public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
      {
         var maxValues = values?.OfType<double>();
         // Null input, no doubles at all, or only NaN and infinities all give 0.
         if (maxValues?.Any(x => !double.IsNaN(x) && !double.IsInfinity(x)) != true)
         {
            return 0d;
         }

         // NaN is skipped on either side; e.g. {NaN, 3, 5} gives 5.
         return maxValues.Aggregate((current, value) => double.IsNaN(value) ? current : double.IsNaN(current) ? value : Math.Max(current, value));
      }

      public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
      {
         throw new NotSupportedException();
      }
   }
}
