using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonControls.ViewModels
{
    /// <summary>
    /// view model for items that can either be an appropriately styled separator or header in a ComboBox
    /// </summary>
    [DebuggerDisplay("Text: {StringVal}")]
    public class HeaderSeparatorItemBase : ViewModelBase
    {
        /// <summary>
        /// returns if this is a header
        /// </summary>
        public bool IsHeader { get; set; }
        /// <summary>
        /// returns if this is a separator (mutually exclusive with IsHeader)
        /// </summary>
        public bool IsSeparator { get; set; }
        /// <summary>
        /// the string value
        /// </summary>
        public string StringVal { get; set; }

        /// <summary>
        /// A convenient way to turn a list of strings into combobox items
        /// </summary>
        /// <param name="strings">
        /// a list of strings for use by a combobox.
        /// </param>
        /// <returns>the strings wrapped as items for use by a combobox as its items</returns>
        public static IEnumerable<HeaderSeparatorItemBase> GetHeaderSeparatorForStrings(IEnumerable<string> strings)
        {
            return strings.Select(s => new HeaderSeparatorItemBase { StringVal = s });
        }
    }
}
