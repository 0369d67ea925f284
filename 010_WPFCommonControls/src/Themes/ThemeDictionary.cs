using System.Collections.ObjectModel;
using System.Windows;

namespace WPFCommonControls
{
    public class ThemeDictionary
    {
        public ResourceDictionary ResourceDictionary { get; set; }
    }

    public class ThemeDictionaries : ObservableCollection<ThemeDictionary>
    {
    }
}
