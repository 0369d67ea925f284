namespace SnagitCommonDotNet.About
{
    using System;

    /// <summary>
    /// Handles interfacing with the about dialog
    /// </summary>
    public interface IAboutDialog
    {
        /// <summary>
        /// Opens the about dialog window
        /// </summary>
        /// <param name="parentHandle">Parent window handle</param>
        void ShowAboutDialog(IntPtr parentHandle);
    }
}
