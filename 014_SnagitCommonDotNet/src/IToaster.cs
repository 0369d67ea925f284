namespace SnagitCommonDotNet
{
    using System;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Interface for showing a Toaster
    /// </summary>
    public interface IToaster
    {
        /// <summary>
        /// Shows the toaster.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="body">The body.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="clipboardStr">Text to be copied to the clipboard</param>
        /// <param name="viewOutputAction">The view output action.</param>
        void ShowToaster(string title, string body, BitmapSource icon, string clipboardStr, Action viewOutputAction);
    }
}
