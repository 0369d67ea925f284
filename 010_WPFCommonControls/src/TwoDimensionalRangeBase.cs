/*
 * Abstract base for WPF controls that hold two independent numeric ranges, X and Y, each with a
 * minimum, a maximum and a current value stored as dependency properties. Coercion keeps each
 * maximum at or above its minimum and clamps each value into its range. Changing a minimum
 * re-coerces the maximum and then the value, and changing a maximum re-coerces the value. Value
 * changes raise a bubbling routed event with the old and new numbers and then call a protected
 * virtual hook. Minimum and maximum changes only call their hooks, which subclasses override to
 * react.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFCommonControls;

public abstract class TwoDimensionalRangeBase : Control
{
    /// <summary>
    /// Default range is 0 to 1. CoerceXMaximum runs on every set, so the stored maximum never drops
    /// below XMinimum.
    /// </summary>
    public static readonly DependencyProperty XMaximumProperty =
        DependencyProperty.Register(
            nameof(XMaximum),
            typeof(double),
            typeof(TwoDimensionalRangeBase),
            new PropertyMetadata(1d, OnXMaximumChanged, CoerceXMaximum));

    public double XMaximum
    {
        get => (double)GetValue(XMaximumProperty);
        set => SetValue(XMaximumProperty, value);
    }

    /// <summary>
    /// Re-coercing XValue here pulls the value back inside a shrunk range. Example: range 0..10
    /// with value 8, then XMaximum set to 5 gives a value of 5.
    /// </summary>
    private static void OnXMaximumChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        var twoDimensionalRangeBase = (TwoDimensionalRangeBase)sender;
        twoDimensionalRangeBase.CoerceValue(XValueProperty);
        twoDimensionalRangeBase.OnXMaximumChanged((double)e.OldValue, (double)e.NewValue);
    }

    protected virtual void OnXMaximumChanged(double oldXMaximum, double newXMaximum)
    {
    }

    /// <summary>
    /// WPF keeps the requested base value, so a maximum raised to the minimum springs back when the
    /// minimum drops again. Example: min 0, max 10, min set to 12 gives max 12; min set back to 0
    /// restores max 10.
    /// </summary>
    private static object CoerceXMaximum(DependencyObject sender, object value)
    {
        double XMinimum = ((TwoDimensionalRangeBase)sender).XMinimum;
        return (double)value < XMinimum ? XMinimum : value;
    }

    /// <summary>
    /// There is no coercion on the minimum. A minimum above the maximum is accepted, and the
    /// maximum follows it upward instead.
    /// </summary>
    public static readonly DependencyProperty XMinimumProperty =
        DependencyProperty.Register(
            nameof(XMinimum),
            typeof(double),
            typeof(TwoDimensionalRangeBase),
            new PropertyMetadata(0d, OnXMinimumChanged));

    public double XMinimum
    {
        get => (double)GetValue(XMinimumProperty);
        set => SetValue(XMinimumProperty, value);
    }

    /// <summary>
    /// The maximum is coerced before the value because ConstrainToXRange reads XMaximum and needs
    /// it to be at or above XMinimum already. Example: min 0, max 10, value 8, then min set to 12
    /// gives max 12 and then value 12.
    /// </summary>
    private static void OnXMinimumChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        var twoDimensionalRangeBase = (TwoDimensionalRangeBase)sender;
        twoDimensionalRangeBase.CoerceValue(XMaximumProperty);
        twoDimensionalRangeBase.CoerceValue(XValueProperty);
        twoDimensionalRangeBase.OnXMinimumChanged((double)e.OldValue, (double)e.NewValue);
    }

    protected virtual void OnXMinimumChanged(double oldXMinimum, double newXMinimum)
    {
    }

    /// <summary>
    /// Binds two-way by default so a bound source receives the values the user picks. The Journal
    /// flag lets the value be kept in navigation history. IsValidDoubleValue runs before coercion
    /// and rejects NaN and infinities.
    /// </summary>
    public static readonly DependencyProperty XValueProperty =
        DependencyProperty.Register(
            nameof(XValue),
            typeof(double),
            typeof(TwoDimensionalRangeBase),
            new FrameworkPropertyMetadata(
                0d,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                OnXValueChanged,
                ConstrainToXRange),
            IsValidDoubleValue);

    public static readonly RoutedEvent XValueChangedEvent =
        EventManager.RegisterRoutedEvent(
            nameof(XValueChanged),
            RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<double>),
            typeof(TwoDimensionalRangeBase));

    public event RoutedPropertyChangedEventHandler<double> XValueChanged
    {
        add => AddHandler(XValueChangedEvent, value);
        remove => RemoveHandler(XValueChangedEvent, value);
    }

    public double XValue
    {
        get => (double)GetValue(XValueProperty);
        set => SetValue(XValueProperty, value);
    }

    /// <summary>
    /// The routed event is raised before the virtual hook, so event handlers run before any
    /// subclass reaction to the same change.
    /// </summary>
    private static void OnXValueChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        var twoDimensionalRangeBase = (TwoDimensionalRangeBase)sender;
        twoDimensionalRangeBase.RaiseEvent(new RoutedPropertyChangedEventArgs<double>((double)e.OldValue, (double)e.NewValue) { RoutedEvent = XValueChangedEvent });
        twoDimensionalRangeBase.OnXValueChanged((double)e.OldValue, (double)e.NewValue);
    }

    protected virtual void OnXValueChanged(double oldXValue, double newXValue)
    {
    }

    /// <summary>
    /// Applies Max with the minimum first and then Min with the maximum. Because the maximum is
    /// coerced to be at least the minimum, the result always lies in [min, max]. Example: range
    /// 0..10, 15 gives 10 and -3 gives 0.
    /// </summary>
    private static object ConstrainToXRange(DependencyObject sender, object value)
    {
        var range = (TwoDimensionalRangeBase)sender;
        return Math.Min(range.XMaximum, Math.Max(range.XMinimum, (double)value));
    }

    /// <summary>
    /// Mirrors the X range: default 0 to 1, with the maximum coerced up to YMinimum.
    /// </summary>
    public static readonly DependencyProperty YMaximumProperty =
        DependencyProperty.Register(
            nameof(YMaximum),
            typeof(double),
            typeof(TwoDimensionalRangeBase),
            new PropertyMetadata(1d, OnYMaximumChanged, CoerceYMaximum));

    public double YMaximum
    {
        get => (double)GetValue(YMaximumProperty);
        set => SetValue(YMaximumProperty, value);
    }

    /// <summary>
    /// Re-coerces YValue so that a lowered YMaximum clamps the current value.
    /// </summary>
    private static void OnYMaximumChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        var twoDimensionalRangeBase = (TwoDimensionalRangeBase)sender;
        twoDimensionalRangeBase.CoerceValue(YValueProperty);
        twoDimensionalRangeBase.OnYMaximumChanged((double)e.OldValue, (double)e.NewValue);
    }

    protected virtual void OnYMaximumChanged(double oldYMaximum, double newYMaximum)
    {
    }

    private static object CoerceYMaximum(DependencyObject sender, object value)
    {
        double YMinimum = ((TwoDimensionalRangeBase)sender).YMinimum;
        return (double)value < YMinimum ? YMinimum : value;
    }

    public static readonly DependencyProperty YMinimumProperty =
        DependencyProperty.Register(
            nameof(YMinimum),
            typeof(double),
            typeof(TwoDimensionalRangeBase),
            new PropertyMetadata(0d, OnYMinimumChanged));

    public double YMinimum
    {
        get => (double)GetValue(YMinimumProperty);
        set => SetValue(YMinimumProperty, value);
    }

    /// <summary>
    /// Same order as the X side: the maximum is fixed first so ConstrainToYRange sees a valid
    /// range.
    /// </summary>
    private static void OnYMinimumChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        var twoDimensionalRangeBase = (TwoDimensionalRangeBase)sender;
        twoDimensionalRangeBase.CoerceValue(YMaximumProperty);
        twoDimensionalRangeBase.CoerceValue(YValueProperty);
        twoDimensionalRangeBase.OnYMinimumChanged((double)e.OldValue, (double)e.NewValue);
    }

    protected virtual void OnYMinimumChanged(double oldYMinimum, double newYMinimum)
    {
    }

    /// <summary>
    /// Same metadata as XValue: two-way binding by default, journaling, a change callback, clamping
    /// and validation.
    /// </summary>
    public static readonly DependencyProperty YValueProperty =
        DependencyProperty.Register(
            nameof(YValue),
            typeof(double),
            typeof(TwoDimensionalRangeBase),
            new FrameworkPropertyMetadata(
                0d,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                OnYValueChanged,
                ConstrainToYRange),
            IsValidDoubleValue);

    public static readonly RoutedEvent YValueChangedEvent =
        EventManager.RegisterRoutedEvent(
            nameof(YValueChanged),
            RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<double>),
            typeof(TwoDimensionalRangeBase));

    public event RoutedPropertyChangedEventHandler<double> YValueChanged
    {
        add => AddHandler(YValueChangedEvent, value);
        remove => RemoveHandler(YValueChangedEvent, value);
    }

    public double YValue
    {
        get => (double)GetValue(YValueProperty);
        set => SetValue(YValueProperty, value);
    }

    /// <summary>
    /// Bubbles YValueChanged with old and new values, then calls the overridable hook.
    /// </summary>
    private static void OnYValueChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        var twoDimensionalRangeBase = (TwoDimensionalRangeBase)sender;
        twoDimensionalRangeBase.RaiseEvent(new RoutedPropertyChangedEventArgs<double>((double)e.OldValue, (double)e.NewValue) { RoutedEvent = YValueChangedEvent });
        twoDimensionalRangeBase.OnYValueChanged((double)e.OldValue, (double)e.NewValue);
    }

    protected virtual void OnYValueChanged(double oldYValue, double newYValue)
    {
    }

    /// <summary>
    /// Clamps into [YMinimum, YMaximum]. Example: range 0..10, 12.5 gives 10.
    /// </summary>
    private static object ConstrainToYRange(DependencyObject sender, object value)
    {
        var range = (TwoDimensionalRangeBase)sender;
        return Math.Min(range.YMaximum, Math.Max(range.YMinimum, (double)value));
    }

    /// <summary>
    /// Shared by both value properties only. The minimum and maximum properties are not validated,
    /// and WPF makes SetValue throw when this returns false.
    /// </summary>
    private static bool IsValidDoubleValue(object value)
    {
        double d = (double)value;
        return !double.IsNaN(d) && !double.IsInfinity(d);
    }
    /// <summary>
    /// Lists the type and all six range numbers in X then Y order, with each number in angle
    /// brackets.
    /// </summary>
    public override string ToString() =>
        string.Format(
            NeverTranslate("{0}: XMinimum <{1}>, XMaximum <{2}>, XValue <{3}>, YMinimum <{4}>, YMaximum <{5}>, YValue <{6}>"),
            GetType(),
            XMinimum,
            XMaximum,
            XValue,
            YMinimum,
            YMaximum,
            YValue);
}
