/*
 * Requires a gettable and settable observable collection of ColorVm swatches.
 */
using System.Collections.ObjectModel;

namespace WPFCommonControls.Interfaces
{
    public interface IColorVMObserver
    {
        ObservableCollection<ColorVm> ColorSwatches { get; set; }
    }
}
