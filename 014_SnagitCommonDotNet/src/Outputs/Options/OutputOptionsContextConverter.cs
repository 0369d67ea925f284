using System;
using System.Globalization;
using System.Windows.Data;

using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs.Options
{
    /// <summary>
    /// Overrriding this context converter to customize the OutputOptions to enable the apply/save buttons when the user
    /// has made any changes in an output's option's tab. If the user changes an output option's tab, the Apply/Save
    /// buttons will reset to a disabled state and then go back to an enabled state if any changes were made via the
    /// checklistitem state changed viewmodel callback. We overrode this converter so we could get a handle to the tab
    /// level viewmodel for each output and subscribe to the checklistitem change event.
    /// </summary>
    [ValueConversion(typeof(OutputViewModel), typeof(ViewModelBase))]
    internal class OutputOptionsContextConverter : IValueConverter
    {
        #region Public Methods
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var vm = value as OutputViewModel;
            if (vm != null)
            {
                if (vm.Options != null)
                {
                    // Return the actual output's viewmodel that has options
                    return vm.Options;
                }
                else
                {
                    // Return the tab level output vm (no options)
                    return vm;
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion Public Methods
    }
}
