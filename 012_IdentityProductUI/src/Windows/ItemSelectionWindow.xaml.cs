/*
 * A picker window that records the name of the chosen Item in SelectedItem and reports whether a
 * choice was made. A list selection or a double-click sets SelectedItem. Continue, which a
 * double-click also raises, yields true only for a non-empty name. Cancel, which Escape also
 * raises, clears the name and yields false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.Interfaces.Window;
using Identity.Product.UI.ViewModel;
using NeverTranslateNS;
using ObsaDex.Win32;
using WPFCommonViewModel.ViewModel;

namespace Identity.Product.UI.Windows
{
    public static class ItemSelectionWindowCommands
    {
        /// <summary>
        /// Static commands so markup can bind them; their names go through
        /// NeverTranslateClass.NeverTranslate and their display text is empty.
        /// </summary>
        public static readonly ICommand CancelCommand = new RoutedUICommand(String.Empty, NeverTranslateClass.NeverTranslate("cancelcmd"), typeof(ItemSelectionWindowCommands));

        public static readonly ICommand ContinueCommand = new RoutedUICommand(String.Empty, NeverTranslateClass.NeverTranslate("continuecmd"), typeof(ItemSelectionWindowCommands));
    }

    public partial class ItemSelectionWindow : Window, ISelection
    {
        private IntPtr _parentHwnd;

        public ItemSelectionWindow()
        {
            InitializeComponent();
        }

        public IntPtr ParentHwnd
        {
            get { return _parentHwnd; }
            set
            {
                _parentHwnd = value;
                if (User32.IsWindow(_parentHwnd))
                {
                    new WindowInteropHelper(this).Owner = _parentHwnd;
                }
            }
        }

        public ViewModelBase ViewModel
        {
            get { return (ViewModelBase)DataContext; }
            set { DataContext = value; }
        }

        public Outcome ModalResult { get; set; }

        public bool ShowModal()
        {
            return ShowDialog() ?? false;
        }

        public void ShowModeless()
        {
            Show();
        }

        public void Shutdown()
        {
            Close();
        }

        public void InvokeOnMainThread(Action action)
        {
            Dispatcher.BeginInvoke(action);
        }

        public string SelectedItem { get; set; }

        event EventHandler IWindow.Closed
        {
            add { Closed += value; }
            remove { Closed -= value; }
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                DragMove();
        }

        private void Window_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Raising the command instead of calling Close sends Escape along the same route as
            // the cancel command, starting at the element with keyboard focus.
            if (e.Key == Key.Escape)
                ItemSelectionWindowCommands.CancelCommand.Execute(null);
        }

        private void ListBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A multi-item change or a pure deselection is ignored, so clearing the selection
            // keeps the last name; an entry that is not an Item makes the cast throw
            // InvalidCastException.
            if (e.AddedItems.Count == 1)
                SelectedItem = ((Item)e.AddedItems[0]).Name;
        }

        private void CanAlwaysExecuteCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void CancelCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            SelectedItem = String.Empty;
            DialogResult = false;
            Close();
        }

        private void ContinueCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // For example, a SelectedItem of "" or null gives false, so ShowModal reports no
            // choice; any name gives true.
            DialogResult = !String.IsNullOrEmpty(SelectedItem);
            Close();
        }

        private void ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Events from anything other than a ListBoxItem whose content is an Item are ignored.
            var item = (sender as ListBoxItem)?.Content as Item;
            if (item == null)
                return;
            SelectedItem = item.Name;
            ItemSelectionWindowCommands.ContinueCommand.Execute(null);
        }
    }
}
