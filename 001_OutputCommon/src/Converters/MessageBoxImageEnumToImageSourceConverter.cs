/*
 * Maps a message box icon kind to a WPF image of the matching Windows system icon for use in
 * bindings. Each of the four icon kinds is converted from a GDI bitmap of the stock icon.
 * Conversion back to the enum is not supported.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Data;
using WPFCommonControls.ExtensionMethods;
using DataTypes = OutputCommon.DataTypes;

namespace OutputCommon.Converters
{
	internal sealed class MessageBoxImageEnumToImageSourceConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			DataTypes.MessageBoxImageEnum messageBoxImageEnum;

			if (value is DataTypes.MessageBoxImageEnum)
			{
				messageBoxImageEnum = (DataTypes.MessageBoxImageEnum)value;
			}
			else
			{
				// Non-enum input, null included, makes WPF treat the binding as having no value
				// and fall back to its fallback or default value.
				return DependencyProperty.UnsetValue;
			}

			switch (messageBoxImageEnum)
			{
				case DataTypes.MessageBoxImageEnum.None:
					// DoNothing leaves the target's current value in place instead of clearing it,
					// so None shows no new image.
					return Binding.DoNothing;
				case DataTypes.MessageBoxImageEnum.Error:
					using (var bitmap = SystemIcons.Error.ToBitmap()) return bitmap.ConvertToImageSource();
				case DataTypes.MessageBoxImageEnum.Warning:
					using (var bitmap = SystemIcons.Warning.ToBitmap()) return bitmap.ConvertToImageSource();
				case DataTypes.MessageBoxImageEnum.Question:
					using (var bitmap = SystemIcons.Question.ToBitmap()) return bitmap.ConvertToImageSource();
				case DataTypes.MessageBoxImageEnum.Information:
					using (var bitmap = SystemIcons.Information.ToBitmap()) return bitmap.ConvertToImageSource();
				default:
					// Enum values outside the named cases also fall back, as non-enum input does.
					return DependencyProperty.UnsetValue;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
