/*
 * Turns pointer drags into an angle in degrees and keeps that angle in step with an X/Y offset
 * vector. A mouse press captures the pointer, each move while captured measures the angle from the
 * control's centre to the pointer against a normalized zero direction, and the release ends the
 * capture. A change to Angle recomputes the offsets and DisplayAngle, while a change to either
 * offset recomputes Angle and DesiredMagnitude. The shared _dependencyPropertyUpdating flag stops
 * those two updates from setting each other off again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WPFCommonControls;


public class AnglePickerControl : Control
{
    #region Dependency Properties

    /// <summary>
    /// Changes go through OnAngleChanged, so every write to Angle, whether from a drag, a binding
    /// or code, refreshes the offsets and DisplayAngle.
    /// </summary>
    public static readonly DependencyProperty AngleProperty =
        DependencyProperty.Register(nameof(Angle),
                                    typeof(double),
                                    typeof(AnglePickerControl),
                                    new(0.0d, new PropertyChangedCallback(OnAngleChanged)));

    /// <summary>
    /// Written only by UpdateDisplayAngle, which copies Angle or its negation.
    /// </summary>
    public static readonly DependencyProperty DisplayAngleProperty =
        DependencyProperty.Register(nameof(DisplayAngle),
                                    typeof(double),
                                    typeof(AnglePickerControl),
                                    new(0.0d));

    public static readonly DependencyProperty ClockwiseRotationProperty =
        DependencyProperty.Register(nameof(ClockwiseRotation),
                                    typeof(bool),
                                    typeof(AnglePickerControl),
                                    new(true));

    public static readonly DependencyProperty LoopsAt360Property =
        DependencyProperty.Register(nameof(LoopsAt360),
                                    typeof(bool),
                                    typeof(AnglePickerControl),
                                    new(true));

    /// <summary>
    /// The zero direction (0, -1) points up on screen, because WPF's Y axis grows downward. Every
    /// use normalizes it first, so only its direction matters.
    /// </summary>
    public static readonly DependencyProperty ZeroPositionXProperty =
        DependencyProperty.Register(nameof(ZeroPositionX),
                                    typeof(double),
                                    typeof(AnglePickerControl),
                                    new(0.0d));

    public static readonly DependencyProperty ZeroPositionYProperty =
        DependencyProperty.Register(nameof(ZeroPositionY),
                                    typeof(double),
                                    typeof(AnglePickerControl),
                                    new(-1.0d));

    /// <summary>
    /// Both offsets share one callback, so setting XOffset and then YOffset runs
    /// UpdateAngleFromOffsets twice; the first run sees the new X with the old Y.
    /// </summary>
    public static readonly DependencyProperty XOffsetProperty =
        DependencyProperty.Register(nameof(XOffset),
                                    typeof(double),
                                    typeof(AnglePickerControl),
                                    new(0.0d, new PropertyChangedCallback(OnOffsetChanged)));

    public static readonly DependencyProperty YOffsetProperty =
        DependencyProperty.Register(nameof(YOffset),
                                    typeof(double),
                                    typeof(AnglePickerControl),
                                    new(0.0d, new PropertyChangedCallback(OnOffsetChanged)));

    /// <summary>
    /// Defaults to 5. A change rebuilds the offsets at the current angle with the new length.
    /// </summary>
    public static readonly DependencyProperty DesiredMagnitudeProperty =
        DependencyProperty.Register(nameof(DesiredMagnitude),
                                        typeof(double),
                                        typeof(AnglePickerControl),
                                        new(5.0d, OnDesiredMagnitudeChanged));
    #endregion


    static AnglePickerControl()
    {
        // Makes WPF look up a default style keyed to this type instead of the one for Control, so
        // the control gets its look from a template.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(AnglePickerControl), new FrameworkPropertyMetadata(typeof(AnglePickerControl)));
    }

    #region Properties

    // Angle in degrees
    public double Angle
    {
        get { return (double)GetValue(AngleProperty); }
        set { SetValue(AngleProperty, value); }
    }

    /// <summary>
    /// UpdateOffsets runs first and may return early when the change came from
    /// UpdateAngleFromOffsets, but DisplayAngle is still refreshed on every change.
    /// </summary>
    private static void OnAngleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        ((AnglePickerControl)sender).UpdateOffsets();
        ((AnglePickerControl)sender).UpdateDisplayAngle();
    }

    public double DisplayAngle
    {
        get { return (double)GetValue(DisplayAngleProperty); }
        set { SetValue(DisplayAngleProperty, value); }
    }

    // If set to false, the negated angle is used for DisplayAngle
    public bool ClockwiseRotation
    {
        get { return (bool)GetValue(ClockwiseRotationProperty); }
        set { SetValue(ClockwiseRotationProperty, value); }
    }

    public bool LoopsAt360
    {
        get { return (bool)GetValue(LoopsAt360Property); }
        set { SetValue(LoopsAt360Property, value); }
    }

    public double ZeroPositionX
    {
        get { return (double)GetValue(ZeroPositionXProperty); }
        set { SetValue(ZeroPositionXProperty, value); }
    }

    public double ZeroPositionY
    {
        get { return (double)GetValue(ZeroPositionYProperty); }
        set { SetValue(ZeroPositionYProperty, value); }
    }

    public double XOffset
    {
        get { return (double)GetValue(XOffsetProperty); }
        set { SetValue(XOffsetProperty, value); }
    }

    public double YOffset
    {
        get { return (double)GetValue(YOffsetProperty); }
        set { SetValue(YOffsetProperty, value); }
    }

    private static void OnOffsetChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        ((AnglePickerControl)sender).UpdateAngleFromOffsets();
    }

    private static void OnDesiredMagnitudeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        ((AnglePickerControl)sender).UpdateOffsets();
    }

    // Value to limit rotation knob to.  Typically some value larger than the maximum offset
    // the knob should be capable of.
    public double DesiredMagnitude
    {
        get { return (double)GetValue(DesiredMagnitudeProperty); }
        set { SetValue(DesiredMagnitudeProperty, value); }
    }
    #endregion

    /// <summary>
    /// Stays true while either update method is writing properties, so the change callbacks it
    /// triggers return at once instead of recursing.
    /// </summary>
    private bool _dependencyPropertyUpdating;

    public AnglePickerControl()
    {
        // Handlers are wired per instance in code, so they run whatever template is applied.
        MouseDown += new MouseButtonEventHandler(AnglePickerControl_MouseDown);
        MouseMove += new MouseEventHandler(AnglePickerControl_MouseMove);
        MouseUp += new MouseButtonEventHandler(AnglePickerControl_MouseUp);
    }

    private void AnglePickerControl_MouseUp(object sender, MouseButtonEventArgs e)
    {
        ReleaseMouseCapture();
    }

    private void AnglePickerControl_MouseDown(object sender, MouseButtonEventArgs e)
    {
        // Capturing the pointer keeps MouseMove coming even when the drag leaves the control's
        // bounds. Marking the event handled stops parent elements from also reacting to the press.
        Focus();
        CaptureMouse();
        e.Handled = true;
    }

    private void AnglePickerControl_MouseMove(object sender, MouseEventArgs e)
    {
        // Moves only count between a press and a release, while the pointer is captured.
        if (!IsMouseCaptured)
        {
            return;
        }

        // Get the position of the mouse relative to the image frame of reference
        Vector mousePosition = Mouse.GetPosition(this) - new Point(ActualWidth / 2, ActualHeight / 2);

        // calculate the angle between the offset and the vector
        Vector zeroDirection = new Vector(ZeroPositionX, ZeroPositionY);
        zeroDirection.Normalize();
        // AngleBetween returns signed degrees in (-180, 180], positive clockwise on screen. With
        // zero (0, -1) and the pointer 10 pixels right of centre, (10, 0), the result is 90.
        double angle = Vector.AngleBetween(zeroDirection, mousePosition);

        if (!ClockwiseRotation)
        {
            // Counterclockwise mode flips the sign, so the same pointer position gives -90.
            angle = -angle;
        }

        // In looping mode negatives are mapped into [0, 360); for example -90 becomes 270.
        if (LoopsAt360)
        {
            if (angle < 0)
            {
                angle += 360;
            }
            Angle = angle;
        }
        else
        {
            // Without looping, the raw angle is moved by the multiple of 360 nearest the previous
            // Angle, so turns add up. From Angle 355, a pointer just past zero gives raw 5, (355 -
            // 5) / 360 rounds to 1, and Angle becomes 365 instead of jumping back to 5.
            double fullCircles = Math.Round((Angle - angle) / 360) * 360;
            Angle = angle + fullCircles;
        }
    }

    private void UpdateDisplayAngle()
    {
        DisplayAngle = ClockwiseRotation ? Angle : -Angle;
    }

    private void UpdateOffsets()
    {
        // Return if property was set from here
        if (_dependencyPropertyUpdating)
        {
            return;
        }

        _dependencyPropertyUpdating = true;

        // Rotate vector from zero to DesiredMagnitude
        Matrix matrix = Matrix.Identity;
        // Matrix.Rotate takes degrees and turns clockwise on screen. With zero (0, -1), magnitude
        // 5 and Angle 90 the transform maps (0, -5) to (5, 0), which matches the 90 a drag to the
        // right produces.
        matrix.Rotate(ClockwiseRotation ? Angle : -Angle);

        Vector zeroDirection = new Vector(ZeroPositionX, ZeroPositionY);
        zeroDirection.Normalize();

        Vector tempOffset = matrix.Transform(new Vector(zeroDirection.X * DesiredMagnitude,
                                                        zeroDirection.Y * DesiredMagnitude));
        // These writes fire OnOffsetChanged, whose update returns at once while the flag is set.
        XOffset = tempOffset.X;
        YOffset = tempOffset.Y;

        _dependencyPropertyUpdating = false;
    }

    private void UpdateAngleFromOffsets()
    {
        // Return if property was set from here
        if (_dependencyPropertyUpdating)
        {
            // This is true while UpdateOffsets is writing the offsets, so a recalculation of Angle
            // does not start from values half way through an update.
            return;
        }

        _dependencyPropertyUpdating = true;

        // Calculate angle between zero and offset
        Vector offsetVector = new Vector(XOffset, YOffset);
        Vector zeroDirection = new Vector(ZeroPositionX, ZeroPositionY);
        zeroDirection.Normalize();
        // Same signed measure as a drag. For offset (0, 5) against zero (0, -1) it gives 180. A
        // zero-length offset gives 0.
        double angle = Vector.AngleBetween(zeroDirection, offsetVector);

        if (!ClockwiseRotation)
        {
            angle = -angle;
        }

        // The result always wraps into [0, 360), whatever LoopsAt360 says, so an angle wound to
        // 365 comes back from its offsets as 5.
        if (angle < 0)
        {
            angle += 360;
        }

        // Store angle and set magnitude to property setting
        DesiredMagnitude = offsetVector.Length;
        Angle = angle;

        _dependencyPropertyUpdating = false;
    }
}
