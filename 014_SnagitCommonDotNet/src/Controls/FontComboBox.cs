/*
 * Shows fonts from an injected IFontUtils as one combo list: a recent-fonts header and collection,
 * then an all-fonts header and the full collection. Setup waits for the first Loaded event. It
 * wires the dropdown and selection handlers, rebuilds the list whenever the available font
 * families change, and binds SelectedIndex two-way to the SelectedFont string through
 * FontIndexConverter. Opening the dropdown resets that binding while FontSelected is held back.
 * Closing it adds a changed selection to the recent list and saves it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNetRes;
using ObsaDex.DependencyInjection;

namespace SnagitCommonDotNet.Controls
{
    public class FontComboBox : ComboBox
    {
        /// <summary>
        /// If the container is null this stays null. Every use below goes through ?., so nothing
        /// here dereferences it directly.
        /// </summary>
        private IFontUtils _fontUtils = Dependency.DependencyContainer?.Resolve<IFontUtils>();
        public static readonly DependencyProperty SelectedFontProperty = DependencyProperty.Register(
            "SelectedFont", typeof(string), typeof(FontComboBox), new PropertyMetadata(string.Empty));

        /// <summary>
        /// True only while DropDownOpened resets the SelectedIndex binding, so the selection
        /// changes that reset causes do not raise FontSelected.
        /// </summary>
        private bool _stopFiringSelectionChanged;
        /// <summary>
        /// Holds the family selected when the dropdown opened. On close, an unchanged selection
        /// leaves the recent list alone.
        /// </summary>
        private string _selectionBeforeOpen;

        public FontComboBox()
        {
            Loaded += FontComboBox_Loaded;
        }

        static FontComboBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FontComboBox), new FrameworkPropertyMetadata(typeof(FontComboBox)));
        }

        public string SelectedFont
        {
            get { return (string)GetValue(SelectedFontProperty); }
            set { SetValue(SelectedFontProperty, value); }
        }

        public event EventHandler FontSelected;

        private void FontComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes the setup run once, even if the control is unloaded and loaded
            // again.
            Loaded -= FontComboBox_Loaded;

            DropDownOpened += FontComboBox_DropDownOpened;
            DropDownClosed += FontComboBox_DropDownClosed;

            SelectionChanged += FontComboBox_SelectionChanged;

            // A null source subscribes to the static event, and the weak handler does not keep
            // this control alive.
            WeakEventManager<FontUtils, EventArgs>.AddHandler(null, "AvailableFontFamiliesChanged", OnAvailableFontsChanged);

            PopulateFonts();

            // The binding is set after PopulateFonts so the converter searches the filled Items.
            // IndexOf returns the first match, so a font in both sections resolves to its
            // recent-list entry.
            Binding selectedIndexBinding = new Binding("SelectedFont")
            {
                Converter = new FontIndexConverter(Items),
                Source = this,
                Mode = BindingMode.TwoWay
            };

            SetBinding(SelectedIndexProperty, selectedIndexBinding);
        }

        private void OnAvailableFontsChanged(object sender, EventArgs e)
        {
            PopulateFonts();
        }

        private void PopulateFonts()
        {
            // The header's visibility follows the recent list's Count through
            // RecentFontVisibilityConverter, so it shows only when there is at least one recent
            // font.
            ComboBoxItem recentHeader = new ComboBoxItem
            {
                Content = SnagitCommonDotNetRes.Resources.FontComboRecentFonts,
                Style = (Style)FindResource("FontComboHeaderItem")
            };

            Binding binding = new Binding("Count")
            {
                Source = _fontUtils?.RecentFontFamilies,
                Converter = new RecentFontVisibilityConverter()
            };
            recentHeader.SetBinding(VisibilityProperty, binding);

            CollectionContainer recent = new CollectionContainer();
            Binding recentBinding = new System.Windows.Data.Binding(".")
            {
                Source = _fontUtils?.RecentFontFamilies
            };
            BindingOperations.SetBinding(recent, CollectionContainer.CollectionProperty, recentBinding);

            ComboBoxItem allFontsHeader = new ComboBoxItem
            {
                Content = SnagitCommonDotNetRes.Resources.FontComboAllFonts,
                Style = (Style)FindResource("FontComboHeaderItem")
            };
            CollectionContainer fonts = new CollectionContainer();
            Binding fontsBinding = new System.Windows.Data.Binding(".")
            {
                Source = _fontUtils?.AvailableFontFamilies
            };
            BindingOperations.SetBinding(fonts, CollectionContainer.CollectionProperty, fontsBinding);

            // CompositeCollection flattens the four parts into one item list, so selection indexes
            // count the header items too. For example, with two recent fonts the first of all
            // fonts is at index 4.
            ItemsSource = new CompositeCollection
            {
                recentHeader,
                recent,
                allFontsHeader,
                fonts
            };
        }

        private void FontComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_stopFiringSelectionChanged)
            {
                FontSelected?.Invoke(sender, EventArgs.Empty);
            }
        }

        private void FontComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // This is deferred to ContextIdle priority, so it runs after the higher-priority
            // dispatcher work queued around the close.
            Dispatcher.BeginInvoke(new Action(AddUserSelectionToRecentFonts), DispatcherPriority.ContextIdle);
        }

        private void AddUserSelectionToRecentFonts()
        {
            // Header items are ComboBoxItems, not strings, so they give null here.
            string selectedFamily = SelectedItem as string;
            if (selectedFamily != _selectionBeforeOpen)
            {
                _fontUtils?.RecentFontFamilies?.Add(selectedFamily);
                // The list is saved through FontUtils' static method, not through the injected
                // instance.
                FontUtils.SaveRecentFonts();
            }
        }

        private void FontComboBox_DropDownOpened(object sender, EventArgs e)
        {
            _selectionBeforeOpen = SelectedItem as string;
            _stopFiringSelectionChanged = true;
            SelectFontInRecentList();
            _stopFiringSelectionChanged = false;
        }

        /// <summary>
        /// The combobox doesn't correctly highlight the item selected in the combo box if it is
        /// in the recent fonts list.  Probably a bug in the isHighlighted code that picks the first index
        /// when trying to find the selected item. Clear and reset the bindings on the SelectedIndex
        /// to avoid having the recently selected font highlighted incorrectly.
        /// </summary>
        private void SelectFontInRecentList()
        {
            Binding binding = BindingOperations.GetBinding(this, SelectedIndexProperty);

            if (binding != null)
            {
                BindingOperations.ClearBinding(this, SelectedIndexProperty);
                SetCurrentValue(SelectedIndexProperty, -1);     // Reset to nothing so that the new value applies
                BindingOperations.SetBinding(this, SelectedIndexProperty, binding);
                // Update the target to set the binding again.
                BindingOperations.GetBindingExpression(this, SelectedIndexProperty).UpdateTarget();
            }
        }
    }
}
