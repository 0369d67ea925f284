/*
 * User control that exposes commands for its up and down buttons, a repeat interval and a tab stop
 * flag as dependency properties for its markup to bind to. It has no logic beyond
 * InitializeComponent and the property wrappers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFCommonControls;

/// <summary>
/// Interaction logic for UpDownButtons.xaml
/// </summary>
public partial class UpDownButtons : UserControl
{
    /// <summary>
    /// No metadata is given, so both commands default to null until a caller sets them.
    /// </summary>
    public static readonly DependencyProperty UpBtnClickedCommandProperty = DependencyProperty.Register(
            nameof(UpBtnClickedCommand),
            typeof(ICommand),
            typeof(UpDownButtons)
        );
    public static readonly DependencyProperty DownBtnClickedCommandProperty = DependencyProperty.Register(
            nameof(DownBtnClickedCommand),
            typeof(ICommand),
            typeof(UpDownButtons)
        );
    /// <summary>
    /// The default comes from SystemParameters.KeyboardSpeed, read once when this field
    /// initializes. A later change to the system setting does not alter the default.
    /// </summary>
    public static readonly DependencyProperty ButtonIntervalProperty = DependencyProperty.Register(
        nameof(ButtonInterval),
        typeof(int),
        typeof(UpDownButtons),
        new PropertyMetadata(SystemParameters.KeyboardSpeed));
    /// <summary>
    /// Defaults to true.
    /// </summary>
    public static readonly DependencyProperty AllowTabStopProperty = DependencyProperty.Register(
        nameof(AllowTabStop),
        typeof(bool),
        typeof(UpDownButtons),
        new PropertyMetadata(true));

    public UpDownButtons()
    {
        InitializeComponent();
    }
    public ICommand UpBtnClickedCommand
    {
        get => (ICommand)GetValue(UpBtnClickedCommandProperty);
        set => SetValue(UpBtnClickedCommandProperty, value);
    }
    public ICommand DownBtnClickedCommand
    {
        get => (ICommand)GetValue(DownBtnClickedCommandProperty);
        set => SetValue(DownBtnClickedCommandProperty, value);
    }
    public int ButtonInterval
    {
        get => (int)GetValue(ButtonIntervalProperty);
        set => SetValue(ButtonIntervalProperty, value);
    }
    public bool AllowTabStop
    {
        get => (bool)GetValue(AllowTabStopProperty);
        set => SetValue(AllowTabStopProperty, value);
    }
}
