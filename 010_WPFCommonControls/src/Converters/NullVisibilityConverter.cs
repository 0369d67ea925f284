/*
 * Turns a value into Visible or Collapsed depending on whether it is null, with Invert swapping
 * the two cases.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WPFCommonControls.Converters;

public class NullVisibilityConverter : DependencyObject, IValueConverter
{
    public static readonly DependencyProperty InvertProperty =
        DependencyProperty.Register(
            nameof(Invert),
            typeof(bool),
            typeof(NullVisibilityConverter),
            new PropertyMetadata(false));

    public bool Invert
    {
        get => (bool)GetValue(InvertProperty);
        set => SetValue(InvertProperty, value);
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // XOR with Invert: null with Invert false gives Collapsed, and null with Invert true gives
        // Visible; a non-null value is Collapsed only when Invert is true.
        return (value == null ^ Invert) ? Visibility.Collapsed : Visibility.Visible;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
