namespace Identity.Product.UI.Interfaces
{
    using System;
    using System.Windows;

    using Identity.Product.UI.ViewModel;
    using WPFCommonViewModel.ViewModel;

    public interface IWindow
    {
        /// <summary>
        /// Get or set the parent HWND of this window
        /// </summary>
        IntPtr ParentHwnd { get; set; }

        ViewModelBase ViewModel { get; set; }

        Outcome ModalResult { get; set; }

        bool ShowModal();

        void ShowModeless();

        void Shutdown();

        /// <summary>
        /// Check for dispatcher and invoke action if necessary
        /// </summary>
        /// <param name="action">Action to invoke on dispatcher</param>
        void InvokeOnMainThread(Action action);

        event EventHandler Closed;
    }
}
