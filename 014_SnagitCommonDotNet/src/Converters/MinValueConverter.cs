/*
 * Returns the smallest double among multi-binding values, ignoring non-doubles and NaN, or 0 when
 * no finite value is present.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace SnagitCommonDotNet.Converters
{
   public class MinValueConverter : IMultiValueConverter
   {
      public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
      {
         var minValues = values?.OfType<double>();
         if (minValues?.Any(x => !double.IsNaN(x) && !double.IsInfinity(x)) != true)
         {
            return 0d;
         }

         // Infinities are not skipped here, so {2, -Infinity} passes the finite check and gives
         // -Infinity.
         return minValues.Aggregate((current, value) => double.IsNaN(value) ? current : double.IsNaN(current) ? value : Math.Min(current, value));
      }

      public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
      {
         throw new NotSupportedException();
      }
   }
}
