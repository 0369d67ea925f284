/*
 * Switches an element between themes by merging the current theme's ResourceDictionary at the
 * front of its Resources and removing any other listed theme dictionaries. The work starts on the
 * element's Loaded event. A master selector picks the first available theme and pushes its list
 * and theme into an IThemeSelectorHost found in the DataContext. A slave selector
 * (IsSlaveSelector) instead takes the theme and, afterwards, the theme list from that host. Either
 * way, the selector subscribes to the host's CurrentThemeChanged and copies the host's theme into
 * CurrentTheme, whose change callback updates the resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using System.Collections.ObjectModel;
using WPFCommonControls.Interfaces;

namespace WPFCommonControls.AttachedBehaviors
{
    public class ThemeSelector : Behavior<FrameworkElement>
    {
        public ThemeSelector()
        {
            AvailableThemes = new ObservableCollection<ThemeDictionary>();
        }

        private FrameworkElement _attachedElement;
        private IThemeSelectorHost _themeSelectorHost;

        /// <summary>
        /// When true, the theme comes from the IThemeSelectorHost in the DataContext instead of
        /// from the first entry of AvailableThemes.
        /// </summary>
        public bool IsSlaveSelector { get; set; }

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            _attachedElement.Loaded += _attachedElement_Loaded;
        }

        protected override void OnDetaching()
        {
            _attachedElement.Loaded -= _attachedElement_Loaded;
            RemoveThemeSelectorHost();
        }

        void _attachedElement_Loaded(object sender, RoutedEventArgs e)
        {
            if (!IsSlaveSelector)
            {
                // Setting the property runs OnCurrentThemeChanged, which merges the theme
                // dictionary into the element's resources.
                CurrentTheme = AvailableThemes.FirstOrDefault();
            }

            RemoveAllDictionariesBut(CurrentTheme);
            SetupThemeSelectorHost();
            if (IsSlaveSelector && _themeSelectorHost != null)
            {
                // This is assigned after SetupThemeSelectorHost, so the slave ends up sharing the
                // host's collection object rather than keeping its own empty one.
                AvailableThemes = _themeSelectorHost.AvailableThemes;
            }
        }

        private void RemoveThemeSelectorHost()
        {
            if (_themeSelectorHost == null)
            {
                return;
            }

            _themeSelectorHost.CurrentThemeChanged -= _themeSelectorHost_CurrentThemeChanged;
        }

        private void SetupThemeSelectorHost()
        {
            // Any earlier host is unsubscribed first, so a repeated Loaded event does not leave a
            // second handler on it.
            RemoveThemeSelectorHost();
            // A DataContext that does not implement IThemeSelectorHost leaves the selector working
            // on its own list.
            _themeSelectorHost = _attachedElement.DataContext as IThemeSelectorHost;

            if (_themeSelectorHost != null)
            {
                if (IsSlaveSelector)
                {
                    CurrentTheme = _themeSelectorHost.CurrentTheme;
                }
                else
                {
                    _themeSelectorHost.AvailableThemes = AvailableThemes;
                    _themeSelectorHost.CurrentTheme = CurrentTheme;
                }

                _themeSelectorHost.CurrentThemeChanged += _themeSelectorHost_CurrentThemeChanged;
            }
        }

        void _themeSelectorHost_CurrentThemeChanged(object sender, EventArgs e)
        {
            this.CurrentTheme = _themeSelectorHost.CurrentTheme;
        }
        
        


        public ThemeDictionary CurrentTheme
        {
            get { return (ThemeDictionary)GetValue(CurrentThemeProperty); }
            set { SetValue(CurrentThemeProperty, value); }
        }

        public static readonly DependencyProperty CurrentThemeProperty =
            DependencyProperty.Register("CurrentTheme", typeof(ThemeDictionary), typeof(ThemeSelector), new PropertyMetadata(null, OnCurrentThemeChanged));

        private static void OnCurrentThemeChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((ThemeSelector)sender).OnCurrentThemeChanged();
        }

        private void OnCurrentThemeChanged()
        {
            // Changes made before OnAttached are ignored here; the Loaded handler applies
            // CurrentTheme later.
            if (_attachedElement == null)
            {
                return;
            }

            

            if (CurrentTheme == null)
            {
                // A null theme falls back to the first available one. This assignment reenters the
                // method, and the outer call then inserts the same dictionary again;
                // RemoveAllDictionariesBut below drops that second copy.
                CurrentTheme = AvailableThemes.FirstOrDefault();
            }

            if (CurrentTheme != null)
            {
                // Index 0 puts the theme before the other merged dictionaries, and in WPF later
                // merged dictionaries win lookups, so resources in those later dictionaries
                // override the theme.
                _attachedElement.Resources.MergedDictionaries.Insert(0, CurrentTheme.ResourceDictionary);
            }

            
            RemoveAllDictionariesBut(CurrentTheme);

            
        }

        



        private void RemoveAllDictionariesBut(ThemeDictionary dictionaryToKeep)
        {
            bool found = false;
            // Theme dictionaries are recognised by Source URI only. The list is copied with ToList
            // so the merged collection can be changed inside the loop. With no available themes
            // nothing matches, and dictionaryToKeep is never read.
            var dictionariesToDelete = _attachedElement.Resources.MergedDictionaries.Where(x => AvailableThemes.Any(y => y.ResourceDictionary.Source == x.Source)).ToList();
            foreach (ResourceDictionary dictionary in dictionariesToDelete)
            {
                // Only the first dictionary with the kept Source survives; any later copy with the
                // same Source is removed as well.
                if (!found && dictionaryToKeep.ResourceDictionary.Source == dictionary.Source)
                {
                    found = true;
                }
                else
                {
                    _attachedElement.Resources.MergedDictionaries.Remove(dictionary);
                }

            }
        }

        public ObservableCollection<ThemeDictionary> AvailableThemes
        {
            get { return (ObservableCollection<ThemeDictionary>)GetValue(AvailableThemesProperty); }
            set { SetValue(AvailableThemesProperty, value); }
        }

        /// <summary>
        /// The default is null, but the constructor gives each instance its own empty collection,
        /// so instances do not share a list through the metadata default.
        /// </summary>
        public static readonly DependencyProperty AvailableThemesProperty =
            DependencyProperty.Register("AvailableThemes", typeof(ObservableCollection<ThemeDictionary>), typeof(ThemeSelector), new PropertyMetadata(null));
    }
}
