/*
 * Wraps one Color and hides it whenever that color equals the unused marker.
 */
using System.Windows;
using System.Windows.Media;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonControls;

/// <summary>
/// Basic Vm for a single color
/// </summary>
public class ColorVm : ViewModelBase
{
    private Color _color;
    public Color Color
    {
        get { return _color; }
        set
        {
            SetProperty(ref _color, value);
            // Visibility has no backing field, so its change notice is raised by hand on every
            // Color assignment.
            OnPropertyChanged(nameof(Visibility));
        }
    }
    public Visibility Visibility
    {
        get { return (Color == ColorPickerShared.UnusedColor) ? Visibility.Hidden : Visibility.Visible; }
    }
}
