/*
 * Identifies a dialog button; None is the default value 0, so an unset field means no button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using WPFCommonControls;

namespace WPFCommonControls.MessageDialog
{
    public enum ReusableDialogButtonType
    {
        None,
        PrimaryButton,
        SecondaryButton,
        ThirdButton
    }
}
