using System;
using System.Diagnostics.CodeAnalysis;

namespace SnagitCommonDotNet.ShareHistory
{
    /// <summary>
    /// Interface for managing sharing history items.
    /// </summary>
    public interface IShareHistory
    {
        /// <summary>
        /// Opens the share activity window
        /// </summary>
        void OpenShareHistoryWindow();

        /// <summary>
        /// Add a new item to the share history list
        /// </summary>
        /// <param name="documentName">Name of the document that was shared</param>
        /// <param name="destinationName">Destination where document is shared</param>
        /// <param name="destinationLink">Destination public link for the document</param>
        /// <param name="documentHBitmap">HBitMap of the document thumbnail</param>
        void AddShareEvent(string documentName, string destinationName, string destinationLink, IntPtr documentHBitmap);
    }
}
