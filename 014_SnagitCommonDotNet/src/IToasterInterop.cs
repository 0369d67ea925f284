namespace SnagitCommonDotNet
{
    using System;

    /// <summary>
    /// A wrapper around the IToaster interface for use in situations where the use of
    /// WPF objects across language boundaries is not feasible.
    /// </summary>
    public interface IToasterInterop
    {
        /// <summary>
        /// Shows the toaster.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="body">The body.</param>
        /// <param name="iconHandle">The icon handle.</param>
        /// <param name="clipboardStr">Text to be copied to the clipboard.</param>
        void ShowToaster(string title, string body, IntPtr iconHandle, string clipboardStr);
    }
}
