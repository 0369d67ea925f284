/*
 * Lets WPF bindings switch between a plugin id and an output. Convert asks the output manager for
 * the id's title, and ConvertBack turns a selected output view model back into its id.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.Outputs
{
	[ValueConversion(typeof(string), typeof(OutputViewModel))]
	public class PluginIdToOutputTitleConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var pluginId = (string)value;
			// The manager is resolved from the dependency container on each call instead of being
			// held by the converter.
			var outputManager = DependencyContainer.Resolve<IOutputManager>();
			return outputManager.GetOutputTitleById(pluginId);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var output = (OutputViewModel)value;
			// A null selection becomes the None output's id, so the bound value is never null.
			return output == null ? OutputViewModel.None.OutputId : output.OutputId;
		}
	}
}
