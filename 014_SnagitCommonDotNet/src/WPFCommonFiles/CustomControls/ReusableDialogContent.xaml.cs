/*
 * User control whose ReusableDialogViewModel lives in its DataContext, shared with the
 * ReusableDialog that hosts it.
 */
using WPFCommonFiles.ViewModel;
using System.Windows.Controls;

namespace WPFCommonFiles.CustomControls
{
    public class ReusableDialogContent : UserControl
    {
        public ReusableDialogViewModel ViewModel
        {
            get => DataContext as ReusableDialogViewModel;
            set => DataContext = value;
        }
        /// <summary>
        /// True while the checkbox is unchecked.
        /// </summary>
        public bool ShowTipAgain()
        {
            return !ViewModel.CheckBoxChecked;
        }

    }
}
