/*
 * Makes the Up and Down arrow keys step the number in a TextBox by Step, or by ShiftStep while
 * Shift is held. The result is clamped between the ValueMin and ValueMax attached values. Those
 * limits are copied from MinMaxAttachedProperties at attachment and refreshed through
 * PropertyChangeNotifier objects whenever either value changes. After a step, the new text is
 * pushed to the Text binding's source straight away.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonControls.AttachedBehaviors;

public class UpDownArrowKeyTextBoxBehavior : Behavior<TextBox>
{
    PropertyChangeNotifier _valueMinNotifier;
    PropertyChangeNotifier _valueMaxNotifier;

    public static readonly DependencyProperty StepDependencyProperty =
        DependencyProperty.Register( nameof(Step), typeof( double ), typeof( UpDownArrowKeyTextBoxBehavior ), new FrameworkPropertyMetadata( 1.0 ) );
    
    /// <summary>
    /// A ShiftStep of 0, the default, turns the Shift variant off, so Shift-held steps use Step.
    /// </summary>
    public static readonly DependencyProperty ShiftStepDependencyProperty =
        DependencyProperty.Register( nameof(ShiftStep), typeof( double ), typeof( UpDownArrowKeyTextBoxBehavior ), new FrameworkPropertyMetadata( 0.0 ) );

    public double Step
    {
        get => (double)GetValue( StepDependencyProperty );
        set => SetValue( StepDependencyProperty, value );
    }

    public double ShiftStep
    {
        get => (double)GetValue( ShiftStepDependencyProperty );
        set => SetValue( ShiftStepDependencyProperty, value );
    }

    public double ValueMin { get; private set; }

    private void OnValueMinChanged( object sender, EventArgs e )
    {
        ValueMin = MinMaxAttachedProperties.GetValueMin( AssociatedObject );
    }

    public double ValueMax { get; private set; }

    private void OnValueMaxChanged( object sender, EventArgs e )
    {
        ValueMax = MinMaxAttachedProperties.GetValueMax( AssociatedObject );
    }

    protected override void OnAttached()
    {
        AssociatedObject.PreviewKeyDown += AssociatedObject_PreviewKeyDown;

        // The limits are read once here because the notifiers created below only report later
        // changes.
        ValueMin = MinMaxAttachedProperties.GetValueMin( AssociatedObject );
        ValueMax = MinMaxAttachedProperties.GetValueMax( AssociatedObject );

        _valueMinNotifier = new PropertyChangeNotifier( AssociatedObject, MinMaxAttachedProperties.ValueMinProperty );
        _valueMinNotifier.ValueChanged += OnValueMinChanged;
        _valueMaxNotifier = new PropertyChangeNotifier( AssociatedObject, MinMaxAttachedProperties.ValueMaxProperty );
        _valueMaxNotifier.ValueChanged += OnValueMaxChanged;
    }

    protected override void OnDetaching()
    {
        AssociatedObject.PreviewKeyDown -= AssociatedObject_PreviewKeyDown;
        _valueMinNotifier?.ValueChanged -= OnValueMinChanged;
        _valueMaxNotifier?.ValueChanged -= OnValueMaxChanged;
    }

    private void AssociatedObject_PreviewKeyDown( object sender, System.Windows.Input.KeyEventArgs e )
    {
        // The key event is not marked handled, so the TextBox still receives the arrow key after
        // the value has changed.
        if( e.Key == Key.Up )
        {
            AdjustValue( 1.0 );
        }
        else if( e.Key == Key.Down )
        {
            AdjustValue( -1.0 );
        }
    }

    private void UpdateBindingSource()
    {
        // Pushing the source directly means a binding that normally updates on focus loss gets the
        // stepped value at once; with no binding nothing happens.
        AssociatedObject.GetBindingExpression( TextBox.TextProperty )?.UpdateSource();
    }

    private void AdjustValue( double multiplier )
    {
        if( AssociatedObject == null )
        {
            return;
        }

        // Text that does not parse, empty text included, leaves value at 0, so stepping starts
        // from zero.
        _ = double.TryParse( AssociatedObject.Text, out var value );

        var step = ShiftStep != 0 && ( Keyboard.IsKeyDown( Key.LeftShift ) || Keyboard.IsKeyDown( Key.RightShift ) ) ? ShiftStep : Step;
        // The value is clamped to ValueMin first and ValueMax last, so ValueMax wins if the limits
        // cross. For example, text 5 with Step 1 and limits 0 and 10 gives 6 on Up, while
        // ShiftStep 10 with Shift held gives 15, clamped to 10.
        var newValue = Math.Min( Math.Max( value + ( step * multiplier ), ValueMin ), ValueMax );

        // At a limit the clamp returns the same number, so the text is not rewritten; for example,
        // text 10 with ValueMax 10 stays untouched on Up.
        if( value == newValue )
        {
            return;
        }

        AssociatedObject.Text = newValue.ToString();
        UpdateBindingSource();
    }
}
