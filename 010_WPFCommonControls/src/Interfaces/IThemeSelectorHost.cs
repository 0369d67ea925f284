using System;
using System.Collections.ObjectModel;

namespace WPFCommonControls.Interfaces
{
    public interface IThemeSelectorHost
    {
        ObservableCollection<ThemeDictionary> AvailableThemes { get; set; }

        ThemeDictionary CurrentTheme { get; set; }

        event EventHandler CurrentThemeChanged;
    }
}
