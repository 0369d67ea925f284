/*
 * Multi-binding converter that starts from the first double among the bound values and subtracts
 * every later double, then the parameter; any true bool makes it return zero at once.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPFCommonControls.Converters
{
	public class SubtractDoubleConverter : IMultiValueConverter
	{
		#region IMultiValueConverter Implementation
		public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
		{
			double result = 0;
			bool firstSet = false;
			// Values that are neither double nor bool are skipped. For example, values {10, 3, 2}
			// with parameter "1" give 10 - 3 - 2 - 1 = 4.
			foreach ( var value in values )
			{
				if ( value is double )
				{
					if ( firstSet )
					{
						result = result - (double) value;
					}
					else
					{
						result = (double) value;
						firstSet = true;
					}
				}
				if ( value is bool )
				{
					var boolValue = (bool) value;
					if ( boolValue ) return 0d;
				}
			}

			// Subtract param value
			var paramValue = 0d;
			// A string that cannot be parsed leaves paramValue at zero, because TryParse sets its
			// out value to zero on failure.
			if ( parameter is string ) double.TryParse( (string) parameter, out paramValue );
			else if ( parameter is double ) paramValue = (double) parameter;

			return result - paramValue;
		}

		public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
		{
			throw new NotSupportedException();
		}
		#endregion
	}
}
