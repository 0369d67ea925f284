/*
 * Shows TrueValue when at least one bound value converts to true, and FalseValue otherwise; these
 * default to Visible and Collapsed and can be set per instance.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WPFCommonControls.Converters;

public class MultiBoolOrToVisibilityConverter : IMultiValueConverter
{
    public MultiBoolOrToVisibilityConverter()
    {
        TrueValue = Visibility.Visible;
        FalseValue = Visibility.Collapsed;
    }

    public Visibility TrueValue { get; set; }
    public Visibility FalseValue { get; set; }

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        var anyTrue = false;
        foreach (var value in values)
        {
            // An unset value counts as false
            var boolValue = value != DependencyProperty.UnsetValue && System.Convert.ToBoolean(value);
            // The loop keeps going after a true value, so every value still goes through
            // Convert.ToBoolean; an empty array leaves anyTrue false.
            anyTrue |= boolValue;
        }

        return anyTrue ? TrueValue : FalseValue;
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
