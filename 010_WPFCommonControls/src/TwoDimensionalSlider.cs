/*
 * Two-dimensional slider that maps a pointer position inside the control to an (XValue, YValue)
 * pair and draws a marker at that spot. A left-button press anywhere on the control, and every
 * drag step of the template's thumb, read the mouse position and convert it linearly through
 * ActualWidth and ActualHeight into values. Those values are then clamped by the base class. The
 * value-change hooks convert the values back into Canvas offsets for the pointer element, measured
 * from the right or bottom edge when InvertX or InvertY is set. IsAdjustingXAndY is true only
 * between a thumb's drag start and drag completion.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonControls;

[TemplatePart(Name = "PART_Thumb", Type = typeof(Thumb))]
[TemplatePart(Name = "PART_Pointer", Type = typeof(Control))]
public class TwoDimensionalSlider : TwoDimensionalRangeBase
{
    /// <summary>
    /// The overrides change the default ranges to 0..10 and mark the values as affecting measure.
    /// WPF merges overridden metadata with the base, so the base coercion and change callbacks
    /// still run.
    /// </summary>
    static TwoDimensionalSlider()
    {
        IsAdjustingXAndYProperty = DependencyProperty.Register(nameof(IsAdjustingXAndY), typeof(bool), typeof(TwoDimensionalSlider), new PropertyMetadata(false));

        XMinimumProperty.OverrideMetadata(
            typeof(TwoDimensionalSlider),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsMeasure));
        XMaximumProperty.OverrideMetadata(
            typeof(TwoDimensionalSlider),
            new FrameworkPropertyMetadata(10d, FrameworkPropertyMetadataOptions.AffectsMeasure));
        XValueProperty.OverrideMetadata(
            typeof(TwoDimensionalSlider),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsMeasure));
        YMinimumProperty.OverrideMetadata(
            typeof(TwoDimensionalSlider),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsMeasure));
        YMaximumProperty.OverrideMetadata(
            typeof(TwoDimensionalSlider),
            new FrameworkPropertyMetadata(10d, FrameworkPropertyMetadataOptions.AffectsMeasure));
        YValueProperty.OverrideMetadata(
            typeof(TwoDimensionalSlider),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsMeasure));

        // Passing true means the handler also runs for mouse-down events that a child has already
        // marked handled, such as a press on the thumb.
        EventManager.RegisterClassHandler(typeof(TwoDimensionalSlider), Mouse.MouseDownEvent, new MouseButtonEventHandler(OnMouseLeftButtonDown), true);
    }

    protected FrameworkElement? TwoDimensionalSliderPointer { get; set; }
    protected Thumb? TwoDimensionalSliderThumb { get; set; }
    public bool InvertX { get; set; }
    public bool InvertY { get; set; }
    /// <summary>
    /// Both template parts are optional. A missing thumb disables dragging, and a missing pointer
    /// only skips repositioning.
    /// </summary>
    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        TwoDimensionalSliderThumb = GetTemplateChild("PART_Thumb") as Thumb;
        if (TwoDimensionalSliderThumb is not null)
        {
            TwoDimensionalSliderThumb.DragStarted += OnThumbDragStarted;
            TwoDimensionalSliderThumb.DragDelta += OnThumbDragDelta;
            TwoDimensionalSliderThumb.DragCompleted += OnThumbDragCompleted;
        }
        TwoDimensionalSliderPointer = GetTemplateChild("PART_Pointer") as FrameworkElement;
        if (TwoDimensionalSliderPointer is not null)
        {
            // Turning off hit testing on the pointer lets clicks on the marker reach the slider
            // itself.
            TwoDimensionalSliderPointer.IsHitTestVisible = false;
        }
    }

    protected virtual void OnThumbDragStarted(object sender, DragStartedEventArgs e)
    {
        IsAdjustingXAndY = true;
    }

    protected virtual void OnThumbDragDelta(object sender, DragDeltaEventArgs e)
    {
        UpdateXAndY();
    }
    /// <summary>
    /// Setting each value fires its change hook, which moves the pointer. The explicit call at the
    /// end also repositions the pointer when neither value changed, because hooks fire only on a
    /// real change.
    /// </summary>
    protected void UpdateXAndY()
    {
        Point position = this.GetRelativeMousePosition();
        XValue = XValueFromXOffset(position.X);
        YValue = YValueFromYOffset(position.Y);
        UpdateTwoDimensionalSliderPointerPosition();
    }

    /// <summary>
    /// Uses the value-to-offset conversion for each axis. The inverted flags only choose which
    /// Canvas edge the offset is measured from.
    /// </summary>
    protected virtual void UpdateTwoDimensionalSliderPointerPosition()
    {
        if (TwoDimensionalSliderPointer is not null)
        {
            if (InvertX)
            {
                Canvas.SetRight(TwoDimensionalSliderPointer, XOffsetFromXValue(XValue));
            }
            else
            {
                Canvas.SetLeft(TwoDimensionalSliderPointer, XOffsetFromXValue(XValue));
            }
            if (InvertY)
            {
                Canvas.SetBottom(TwoDimensionalSliderPointer, YOffsetFromYValue(YValue));
            }
            else
            {
                Canvas.SetTop(TwoDimensionalSliderPointer, YOffsetFromYValue(YValue));
            }
        }
    }

    protected override void OnXValueChanged(double oldXValue, double newXValue)
    {
        base.OnXValueChanged(oldXValue, newXValue);
        UpdateTwoDimensionalSliderPointerPosition();
    }

    protected override void OnYValueChanged(double oldYValue, double newYValue)
    {
        base.OnYValueChanged(oldYValue, newYValue);
        UpdateTwoDimensionalSliderPointerPosition();
    }

    protected virtual void OnThumbDragCompleted(object sender, DragCompletedEventArgs e)
    {
        IsAdjustingXAndY = false;
    }

    public static readonly DependencyProperty IsAdjustingXAndYProperty;
    public bool IsAdjustingXAndY
    {
        get => (bool)GetValue(IsAdjustingXAndYProperty);
        set => SetValue(IsAdjustingXAndYProperty, value);
    }


    /// <summary>
    /// Only the left button acts. Focus is requested only when the slider does not already hold
    /// keyboard focus. The event is marked handled if focusing succeeds, and an earlier handled
    /// state is kept.
    /// </summary>
    private static void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (e.ChangedButton == MouseButton.Left)
        {
            TwoDimensionalSlider slider = (TwoDimensionalSlider)sender;

            if (!slider.IsKeyboardFocusWithin)
            {
                e.Handled = slider.Focus() || e.Handled;
            }

            slider.UpdateXAndY();
        }
    }

    protected double XDifference => XMaximum - XMinimum;
    protected double YDifference => YMaximum - YMinimum;
    /// <summary>
    /// Linear mapping. Example: width 200, range 0..10, offset 50 gives 2.5; with InvertX it gives
    /// 10 * (150 / 200) = 7.5. An offset outside the control, such as 250, gives 12.5, which
    /// coercion clamps to 10.
    /// </summary>
    protected double XValueFromXOffset(double horizontalOffset)
    {
        return this.XMinimum + (this.InvertX ? this.XDifference * ((this.ActualWidth - horizontalOffset) / this.ActualWidth) : this.XDifference * (horizontalOffset / this.ActualWidth));
    }
    protected double YValueFromYOffset(double verticalOffset)
    {
        return this.YMinimum + (this.InvertY ? this.YDifference * ((this.ActualHeight - verticalOffset) / this.ActualHeight) : this.YDifference * (verticalOffset / this.ActualHeight));
    }
    /// <summary>
    /// Inverse of XValueFromXOffset before inversion. Example: width 200, range 0..10, value 2.5
    /// gives an offset of 50. InvertX applies this same distance from the right edge instead.
    /// </summary>
    protected double XOffsetFromXValue(double xValue)
    {
        return this.ActualWidth * ((xValue - this.XMinimum) / this.XDifference);
    }
    protected double YOffsetFromYValue(double yValue)
    {
        return this.ActualHeight * ((yValue - this.YMinimum) / this.YDifference);
    }
}
