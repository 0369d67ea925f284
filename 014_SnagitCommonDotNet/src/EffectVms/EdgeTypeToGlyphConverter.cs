#region

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

#endregion

namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>An IValueConverter implementation providing an icon for the different Edge types.</summary>
    [ValueConversion(typeof(EdgeType), typeof(ControlTemplate))]
    internal class EdgeTypeToGlyphConverter : IValueConverter
    {
        /// <summary>Convert.</summary>
        /// <param name="value"> The value. </param>
        /// <param name="targetType"> Type of the target. </param>
        /// <param name="parameter"> The parameter. </param>
        /// <param name="culture"> The culture. </param>
        /// <returns> The <see cref="object" />. </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is EdgeType))
            {
                return null;
            }

            var resources = new ResourceDictionary
            {
                Source =
                    new Uri(
                        "pack://application:,,,/WPFCommonControls;component/Resources/GlyphDictionary.xaml",
                        UriKind.RelativeOrAbsolute)
            };

            switch ((EdgeType) value)
            {
                case EdgeType.Torn:
                    return resources["EdgeTornGlyph"];
                case EdgeType.Wave:
                    return resources["EdgeWaveGlyph"];
                case EdgeType.Saw:
                    return resources["EdgeSawGlyph"];
                case EdgeType.Sharktooth:
                    return resources["EdgeSharktoothGlyph"];
                case EdgeType.Fade:
                    return resources["EdgeFadeGlyph"];
                case EdgeType.Bevel:
                    return resources["EdgeBevelGlyph"];
                default:
                    return null;
            }
        }

        /// <summary>Convert back.</summary>
        /// <param name="value"> The value. </param>
        /// <param name="targetType"> Type of the target. </param>
        /// <param name="parameter"> The parameter. </param>
        /// <param name="culture"> The culture. </param>
        /// <returns> The <see cref="object" />. </returns>
        /// <exception cref="NotSupportedException"> Converting back is not supported. </exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
