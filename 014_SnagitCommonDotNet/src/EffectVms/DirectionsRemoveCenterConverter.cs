#region

using System;
using System.Globalization;
using System.Windows.Data;
using WPFCommonControls;

#endregion

namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>An IValueConverter implementation grooming MarkupArrowComboBox for the Edge dialog</summary>
    [ValueConversion(typeof(int), typeof(Direction))]
    internal class DirectionsRemoveCenterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Direction enumVal = (Direction) (int) value;

            return (int)enumVal >= (int)Direction.MiddleRight
                ? (int)enumVal - 1
                : (int)enumVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Direction enumVal = (Direction) (int) value;

            return (int)enumVal >= (int)Direction.MiddleLeft
                ? (Direction)((int)enumVal + 1)
                : enumVal;
        }
    }
}
