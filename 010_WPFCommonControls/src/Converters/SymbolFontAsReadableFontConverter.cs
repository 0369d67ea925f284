using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using NeverTranslateNS;

namespace WPFCommonControls.Converters;

// This converter will automatically convert all fonts which are
// known to be symbol fonts (i.e. Wingdings) to another, more
// usefull font.
// This converter has the benefit of performing the check and translate
// regardless of which binding is being performed.
public class SymbolFontAsReadableFontConverter : IValueConverter
{
    #region IValueConverter Members

    private bool IsSymbolFont(FontFamily fontFamily)
    {
        fontFamily.GetTypefaces().First().TryGetGlyphTypeface(out var glyphTypeface);
        return glyphTypeface != null && glyphTypeface.Symbol;
    }

    private GlyphTypeface GetFirstGlpyhTypeface(FontFamily fontFamily)
    {
        fontFamily.GetTypefaces().First().TryGetGlyphTypeface(out var gt);

        return gt;
    }

    public string DefaultRenderFont => "Segoe UI".NeverTranslate();

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value is string fontFamily)
        {
            try
            {
                if (IsSymbolFont(new FontFamily(fontFamily)))
                {
                    // This is a font which is a logo symbol font, so remap it to being a usable font
                    return DefaultRenderFont;
                }
            }
            catch (FileFormatException) // Weird edge case, map to readable font
            {
                return DefaultRenderFont;
            }
            catch (Exception) // Whatever caused this, lets just default to readable
            {
                return DefaultRenderFont;
            }
        }

        return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotImplementedException();
    }

    #endregion
}
