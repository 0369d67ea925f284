/*
 * One-way WPF converter that turns a bound value's text into the number of characters left under a
 * limit.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace OutputCommon.Converters
{
	internal sealed class CharactersRemainingConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var text = value.ToString();

			// The parameter must be a boxed int: a limit of 50 with 12 characters gives 38, and
			// longer text gives a negative count.
			return (int)parameter - text.Length;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
