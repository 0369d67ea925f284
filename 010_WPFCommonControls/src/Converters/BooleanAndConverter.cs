/*
 * Combines several bound values with a logical AND for a MultiBinding. The result is true only
 * when every value is a bool set to true, and an empty value array yields true.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace WPFCommonControls.Converters
{
    public class BooleanAndConverter : IMultiValueConverter
    {
        #region IMultiValueConverter

        public object Convert(object[] values,Type targetType,object parameter,System.Globalization.CultureInfo culture)
        {
            bool result = true;

            foreach(object value in values)
            {
                // An unresolved binding (UnsetValue) or any non-bool value yields false at once
                // instead of throwing.
                if(value==DependencyProperty.UnsetValue)
                {
                    return false;
                }
                bool res;
                if(value is bool)
                {
                    res=(bool)value;
                }
                else
                {
                    return false;
                }
                result&=res;
            }

            return result;
        }

        public object[] ConvertBack(object value,Type[] targetTypes,object parameter,System.Globalization.CultureInfo culture)
        {
            // The converter works one way only; a TwoWay binding would call this method and throw.
            throw new NotImplementedException("Check to see if your bindings are defaulting to TwoWay");
        }

        #endregion
    }
}
