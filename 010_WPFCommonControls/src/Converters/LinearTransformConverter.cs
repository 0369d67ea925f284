/*
 * Maps a double through value × Slope + intercept and back again; Slope and Intercept are
 * dependency properties, so XAML can set or bind them on the converter instance.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WPFCommonControls.Converters;

[ValueConversion(typeof(double), typeof(double))]
public class LinearTransformConverter : DependencyObject, IValueConverter
{
    public static readonly DependencyProperty SlopeProperty =
        DependencyProperty.Register(
            nameof(Slope),
            typeof(double),
            typeof(LinearTransformConverter),
            new PropertyMetadata(1.0));

    /// <summary>
    /// NaN by default marks the intercept as unset, so Convert and ConvertBack then take the
    /// intercept from the converter parameter instead.
    /// </summary>
    public static readonly DependencyProperty InterceptProperty =
        DependencyProperty.Register(
            nameof(Intercept),
            typeof(double),
            typeof(LinearTransformConverter),
            new PropertyMetadata(double.NaN));

    public double Slope
    {
        get => (double)GetValue(SlopeProperty);
        set => SetValue(SlopeProperty, value);
    }

    public double Intercept
    {
        get => (double)GetValue(InterceptProperty);
        set => SetValue(InterceptProperty, value);
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var d = (double)value;
        // The parameter must then be a boxed double, because the cast unboxes it.
        var intercept = double.IsNaN(Intercept) ? (double)parameter : Intercept;
        return (d * Slope) + intercept;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var d = (double)value;
        var intercept = double.IsNaN(Intercept) ? (double)parameter : Intercept;
        // Inverts Convert: with Slope 2 and intercept 3, Convert turns 5 into 13, and this turns
        // 13 into (13 − 3) / 2 = 5.
        return (d - intercept) / Slope;
    }
}
