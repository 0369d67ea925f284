using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using SnagitCommonDotNet.Controls;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>Installed and recently used font families; the recent list is kept in the user settings folder.</summary>
    public class FontUtils : IFontUtils
    {
        private const string RecentFontsFileName = "RecentFonts.txt";
        private const string DefaultFontName = "Segoe UI";
        private static readonly ObservableMruList<string> RecentFonts = new ObservableMruList<string>(LoadRecentFonts(), 10);
        private static readonly ObservableCollection<string> AvailableFonts =
            new ObservableCollection<string>(Fonts.SystemFontFamilies.Select(x => x.Source).OrderBy(x => x));

        public static event EventHandler<EventArgs> AvailableFontFamiliesChanged;

        public ObservableMruList<string> RecentFontFamilies => RecentFonts;

        public ObservableCollection<string> AvailableFontFamilies => AvailableFonts;

        public FontFamily CreateFontFamily(string familyName)
        {
            return new FontFamily(string.IsNullOrEmpty(familyName) ? DefaultFontName : familyName);
        }

        public bool IsSymbolFont(FontFamily fontFamily)
        {
            var typeface = fontFamily.GetTypefaces().FirstOrDefault();
            return typeface != null && typeface.TryGetGlyphTypeface(out var glyphTypeface) && glyphTypeface.Symbol;
        }

        public static void SetDefaultApplicationFont()
        {
            TextElement.FontFamilyProperty.OverrideMetadata(typeof(TextElement), new FrameworkPropertyMetadata(new FontFamily(DefaultFontName)));
            TextBlock.FontFamilyProperty.OverrideMetadata(typeof(TextBlock), new FrameworkPropertyMetadata(new FontFamily(DefaultFontName)));
        }

        public static void SaveRecentFonts()
        {
            try
            {
                File.WriteAllLines(RecentFontsPath, RecentFonts);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
            }
        }

        private static string RecentFontsPath => Path.Combine(DependencyContainer.Resolve<ISnagitPaths>().UserSettingsDirectory, RecentFontsFileName);

        private static string[] LoadRecentFonts()
        {
            try
            {
                return File.Exists(RecentFontsPath) ? File.ReadAllLines(RecentFontsPath) : new string[0];
            }
            catch (Exception)
            {
                return new string[0];
            }
        }
    }
}
