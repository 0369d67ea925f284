/*
 * Shows TrueValue only when every bound value converts to true, with unset values counting as
 * false, and FalseValue otherwise.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace WPFCommonControls.Converters;

public class MultiBoolToVisibilityConverter : IMultiValueConverter
{
    public MultiBoolToVisibilityConverter()
    {
        TrueValue = Visibility.Visible;
        FalseValue = Visibility.Collapsed;
    }

    public Visibility TrueValue { get; set; }
    public Visibility FalseValue { get; set; }

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        var boolArray = values.Select(value => value != DependencyProperty.UnsetValue && System.Convert.ToBoolean(value));
        // Seeding with true means an empty values array gives TrueValue, whereas
        // MultiBoolOrToVisibilityConverter gives FalseValue for the same input.
        return boolArray.Aggregate(true, (current, boolValue) => current && boolValue) ? TrueValue : FalseValue;
    }

    public object[] ConvertBack(
        object value,
        Type[] targetTypes,
        object parameter,
        CultureInfo culture)
    {
        return Array.Empty<object>();
    }
}
