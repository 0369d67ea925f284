/*
 * Specializes BoolToValueConverter for double values and adds nothing.
 */
using WPFCommonControls.Converters;

namespace SnagitCommonDotNet.Converters
{
    public class BoolDoubleConverter : BoolToValueConverter<double>
    {
    }
}
