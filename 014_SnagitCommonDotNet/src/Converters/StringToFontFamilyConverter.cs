/*
 * Turns a font name into a FontFamily through an IFontUtils resolved from the dependency
 * container. It can optionally swap symbol fonts for a default render font so the name stays
 * legible.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using static ObsaDex.DependencyInjection.Dependency;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.Converters
{
   [ValueConversion(typeof(string), typeof(FontFamily))]
   public class StringToFontFamilyConverter : IValueConverter
   {
      private const string _defaultRenderFont = "Segoe UI";

      /// <summary>
      /// When true, a symbol font, or any exception while testing for one, is replaced by the
      /// default render font.
      /// </summary>
      public bool ForceReadableFont { get; set; }

      public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         var fontName = value as string;
         // With no container or no registered IFontUtils, both the family and the symbol check are
         // null, so the converter returns null.
         var fontUtils = DependencyContainer?.Resolve<IFontUtils>();
         var fontFamily = fontUtils?.CreateFontFamily(fontName);
         if (ForceReadableFont)
         {
            var convertedFontFamily = new FontFamily(_defaultRenderFont);

            try
            {
               var isSymbolFont = fontUtils?.IsSymbolFont(fontFamily);

               if (isSymbolFont == true)
               {
                  return convertedFontFamily;
               }
            }
            catch
            {
               return convertedFontFamily;
            }
         }

         return fontFamily;
      }

      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
      {
         throw new NotSupportedException();
      }
   }
}
