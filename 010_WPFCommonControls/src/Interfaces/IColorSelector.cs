/*
 * Requires implementers to expose a gettable and settable ICommand for selecting colors.
 */
using System.Windows.Input;


namespace WPFCommonControls.Interfaces
{
    public interface IColorSelector
    {
        ICommand SelectColorCommand { get; set; }
    }
}
