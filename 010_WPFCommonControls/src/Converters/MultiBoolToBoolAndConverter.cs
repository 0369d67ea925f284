/*
 * Combines bound values with a logical AND, and as a markup extension it can be used inline in
 * XAML without declaring a resource.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace WPFCommonControls.Converters;

public class MultiBoolToBoolAndConverter : MarkupExtension, IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // Entries that are not bool are ignored; with none left the result is false, which also
        // keeps the unseeded Aggregate from throwing on empty input.
        if (values == null || !values.OfType<bool>().Any())
        {
            return false;
        }

        return values.OfType<bool>().Aggregate((current, value) => current && value);
    }

    public object[] ConvertBack(
        object value,
        Type[] targetTypes,
        object parameter,
        CultureInfo culture)
    {
        // Sends the same value back to every source binding.
        var ret = new object[targetTypes.Length];
        for (var lp = 0; lp < targetTypes.Length; lp++)
        {
            ret[lp] = value;
        }

        return ret;
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return this;
    }
}
