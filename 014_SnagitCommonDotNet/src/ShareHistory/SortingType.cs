using System.Diagnostics.CodeAnalysis;

namespace SnagitCommonDotNet.ShareHistory
{
    /// <summary>
    /// Defines the different ways we can sort items
    /// </summary>
    public enum SortingType
    {
        /// <summary>
        /// Sort by date
        /// </summary>
        Date,

        /// <summary>
        /// Sort by name of the sharable
        /// </summary>
        Name,

        /// <summary>
        /// Sort by the name of the destination its shared to
        /// </summary>
        Destination
    }
}
