using System;
using System.Windows;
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
    public static class IdentityWindowCommands
    {
        public static readonly ICommand CloseCommand = new RoutedUICommand(
            String.Empty, NeverTranslateClass.NeverTranslate("closecmd"), typeof(IdentityWindowCommands));

        public static readonly ICommand InternalAnchorCommand = new RoutedUICommand(
            String.Empty, NeverTranslateClass.NeverTranslate("anchorcmd"), typeof(IdentityWindowCommands));
    }

    /// <summary>
    /// Interaction logic for IdentityWindow.xaml
    /// </summary>
    public partial class IdentityWindow : Window, IIdentity
    {
        private IntPtr _parentHwnd;

        public IdentityWindow()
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

        private IdentityViewModel IdentityVm => DataContext as IdentityViewModel;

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

        public void Update(bool signedin, bool trialExpired, string displayName, string email, string pictureUrl)
        {
            IdentityVm.SignedIn = signedin;
            IdentityVm.PurchaseVm.TrialExpired = trialExpired;
            IdentityVm.ProfileVm.Update(signedin, displayName, email, pictureUrl);
        }

        public void UpdateTrial(int trialLength, int trialDaysLeft, bool trialIsExtended, bool trialExpired)
        {
            IdentityVm.PurchaseVm.TrialLength = trialLength;
            IdentityVm.PurchaseVm.DaysRemaining = trialDaysLeft;
            IdentityVm.PurchaseVm.IsExtendedTrial = trialIsExtended;
            IdentityVm.PurchaseVm.TrialExpired = trialExpired;
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                DragMove();
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                ((RoutedCommand)IdentityWindowCommands.CloseCommand).Execute(Outcome.Canceled, this);
        }

        private void CanAlwaysExecuteCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void CloseCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is Outcome outcome)
                ModalResult = outcome;
            else if (ModalResult == Outcome.Undefined)
                ModalResult = Outcome.Closed;
            Close();
        }

        // Goes to the view named by an "#anchor" link, or back to a view given as the parameter (none to go back to: cancel).
        private void InternalAnchorCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (IdentityVm == null)
                return;
            if (e.Parameter is IdentityViewModel.ViewState back)
            {
                if (back == IdentityViewModel.ViewState.InvalidViewState)
                    ((RoutedCommand)IdentityWindowCommands.CloseCommand).Execute(Outcome.Canceled, this);
                else
                    IdentityVm.CurrentViewState = back;
            }
            else if (Enum.TryParse((e.Parameter as string)?.TrimStart('#') + NeverTranslateClass.NeverTranslate("ViewState"), true, out IdentityViewModel.ViewState state))
                IdentityVm.CurrentViewState = state;
        }
    }
}
