/*
 * Presents a palette of ColorVm swatches and a selection command, both as bindable dependency
 * properties, and leaves the layout and wiring to the markup loaded by InitializeComponent.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFCommonControls.Interfaces;

namespace WPFCommonControls;

/// <summary>
/// Interaction logic for ColorPaletteItemsControl.xaml
/// </summary>
public partial class ColorPaletteItemsControl : UserControl, IColorSelector, IColorVMObserver
{
    #region Dependency Properties

    /// <summary>
    /// Registered without defaults, so both the command and the swatch collection are null until a
    /// caller sets or binds them. The control never creates a collection itself.
    /// </summary>
    public static readonly DependencyProperty SelectColorCommandProperty =
        DependencyProperty.Register(nameof(SelectColorCommand),
                                    typeof(ICommand),
                                    typeof(ColorPaletteItemsControl));

    public static readonly DependencyProperty ColorSwatchesProperty =
        DependencyProperty.Register(nameof(ColorSwatches),
                                    typeof(ObservableCollection<ColorVm>),
                                    typeof(ColorPaletteItemsControl));

    #endregion

    #region Properties

    public ICommand SelectColorCommand { get { return (ICommand)GetValue(SelectColorCommandProperty); } set { SetValue(SelectColorCommandProperty, value); } }

    public ObservableCollection<ColorVm> ColorSwatches { get { return (ObservableCollection<ColorVm>)GetValue(ColorSwatchesProperty); } set { SetValue(ColorSwatchesProperty, value); } }
    #endregion

	public ColorPaletteItemsControl()
	{
		InitializeComponent();
	}
}
