/*
 * A draggable WPF window behind the IAccount interface, driven by a view model held in its
 * DataContext. A caller sets ParentHwnd to tie it to a native owner window, assigns ViewModel,
 * then calls ShowModal or ShowModeless. Shutdown, Escape and the close command all end in Close
 * without setting a dialog result, and the explicit IWindow.Closed event reports that close to
 * interface subscribers.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.Interfaces.Window;
using NeverTranslateNS;
using ObsaDex.Win32;
using WPFCommonViewModel.ViewModel;

namespace Identity.Product.UI.Windows
{
    public static class AccountWindowCommands
    {
        /// <summary>
        /// Static so markup can bind to it; the display text is empty and the name goes through
        /// NeverTranslateClass.NeverTranslate.
        /// </summary>
        public static readonly ICommand CloseCommand = new RoutedUICommand(
            String.Empty, NeverTranslateClass.NeverTranslate("closecmd"), typeof (AccountWindowCommands));
    }

    /// <summary>
    /// Interaction logic for AccountWindow.xaml
    /// </summary>
    public partial class AccountWindow : Window, IAccount
    {
        private IntPtr _parentHwnd;

        public AccountWindow()
        {
            InitializeComponent();
        }

        public IntPtr ParentHwnd
        {
            get { return _parentHwnd; }
            set
            {
                _parentHwnd = value;
                // The handle is stored even when it is not a window, such as zero, but an owner is
                // set only for a handle User32.IsWindow accepts, so the window then stays above
                // that native window.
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

        event EventHandler IWindow.Closed
        {
            add { Closed += value; }
            remove { Closed -= value; }
        }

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

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws InvalidOperationException unless the left button is down, hence the
            // check.
            if (e.ChangedButton == MouseButton.Left)
                DragMove();
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Close();
        }

        private void CanAlwaysExecuteCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void CloseCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }
    }
}
