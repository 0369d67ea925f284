using System;
using System.Globalization;
using System.Windows.Data;

namespace SnagitCommonDotNet.Converters
{
    /// <summary>
    /// Convert between two ranges
    /// </summary>
    public class DoubleMappingConverter : IValueConverter
    {
        #region Instance Constructor/Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DoubleMappingConverter()
        {
            InputMax = OutputMax = 1.0;
            InputMin = OutputMin = 0.0;
        }
        #endregion Instance Constructor/Destructor

        #region Properties

        /// <summary>
        /// Range, in terms of input, corresponding to the output range
        /// </summary>
        /// <value>Maximum value in the input range</value>
        public double InputMax { get; set; }

        /// <summary>
        /// Range, in terms of input, corresponding to the output range
        /// </summary>
        /// <value>Minimum value in the input range</value>
        public double InputMin { get; set; }

        /// <summary>
        /// Range, in terms of output, corresponding to the input range
        /// </summary>
        /// <value>Minimum value of the output range</value>
        public double OutputMin { get; set; }

        /// <summary>
        /// Range, in terms of output, corresponding to the input range
        /// </summary>
        /// <value>Maximum value of the output range</value>
        public double OutputMax { get; set; }

        #endregion Properties

        #region IValueConverter Members

        /// <summary>
        /// Converts the input value to the output value
        /// </summary>
        /// <param name="value">input value</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double inputValue;
            if (!double.TryParse(value.ToString(), out inputValue))
                return value;

            double a = (inputValue - InputMin) / (InputMax - InputMin);
            return OutputMin + a * (OutputMax - OutputMin);
        }

        /// <summary>
        /// Converts the output value back to the input value
        /// </summary>
        /// <param name="value">output value</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double inputValue;
            if (!double.TryParse(value.ToString(), out inputValue))
                return value;

            double a = (inputValue - OutputMin) / (OutputMax - OutputMin);
            return InputMin + a * (InputMax - InputMin);
        }

        #endregion IValueConverter Members
    }
}
