/*
 * Evaluates an arithmetic expression, given as the converter parameter, over several bound values.
 * Convert rejects the whole set if any value fails IsValidValue. Otherwise it strips spaces and
 * swaps each @VALUEn token for the text of the matching value in invariant-culture form. The
 * resulting string goes to EvaluateExpression, which computes it through a DataTable computed
 * column.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using NeverTranslateNS;

namespace WPFCommonControls.Converters;

/// <summary>
///     Allows for math processed on bound properties (using a DataTable expression column) on how @VALUEn will be computed.
///     Ex: @VALUE0 + @VALUE1 * 2
///     means bindings[0].Value + (bindings[1].Value * 2).
/// </summary>
public class MathMultiConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // One unusable input yields UnsetValue, so the binding uses its fallback instead of a
        // computed number.
        if (values.Any(value => !IsValidValue(value)))
        {
            return DependencyProperty.UnsetValue;
        }

        var expression = parameter as string;

        // Enable spacing for tidiness
        expression = expression.Replace(" ".NeverTranslate(), "");

        // Substitute @VALUEn for its corresponding binding value.
        // Process in descending order to avoid replacing @VALUE11 with @VALUE1 first.
        for (var i = values.Length - 1; i >= 0; i--)
        {
            // With values 3 and 1.5, "@VALUE0+@VALUE1*2" becomes "3+1.5*2", which evaluates to 6;
            // invariant formatting keeps the dot as the decimal separator in any culture.
            expression = expression.Replace(string.Format("@VALUE{0}".NeverTranslate(), i), InvariantCultureValue(values[i] as IFormattable));
        }

        return EvaluateExpression(expression);
    }

    public object[] ConvertBack(
        object value,
        Type[] targetTypes,
        object parameter,
        CultureInfo culture)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// A value passes only if it is non-null, not UnsetValue and IFormattable, and its text does
    /// not parse as NaN or infinity.
    /// </summary>
    protected bool IsValidValue(object value)
    {
        if (value == null)
        {
            return false;
        }

        if (double.TryParse(value.ToString(), out var doubleValue))
        {
            if (double.IsNaN(doubleValue) || double.IsInfinity(doubleValue))
            {
                return false;
            }
        }

        if (float.TryParse(value.ToString(), out var floatValue))
        {
            if (float.IsNaN(floatValue) || float.IsInfinity(floatValue))
            {
                return false;
            }
        }

        if (value == DependencyProperty.UnsetValue)
        {
            return false;
        }

        if (value is not IFormattable)
        {
            return false;
        }

        return true;
    }

    protected static double EvaluateExpression(string expression)
    {
        try
        {
            var table = new DataTable();
            var column = new DataColumn("Eval".NeverTranslate(), typeof(double), expression);
            table.Columns.Add(column);
            // The computed column is read from a row, so one row must exist.
            table.Rows.Add(new object[] { 0 });
            return (double)table.Rows[0]["Eval".NeverTranslate()];
        }
        catch (SyntaxErrorException)
        {
            // A malformed expression gives 0; other exception types are not caught here.
            return 0;
        }
    }

    protected static string InvariantCultureValue(IFormattable value)
    {
        return value.ToString(null, CultureInfo.InvariantCulture);
    }
}
