/*
 * Converts bools to strings, with outputs preset to "True" and "False".
 */
using WPFCommonControls.Converters;

namespace SnagitCommonDotNet.Converters
{
    public class BoolStringConverter : BoolToValueConverter<string>
    {
        public BoolStringConverter()
        {
            TrueValue = "True";
            FalseValue = "False";
        }
    }
}
