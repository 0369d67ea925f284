/*
 * Makes a checked RadioButton uncheck when it is clicked again.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors;

public class UncheckableRadioButtonBehavior : Behavior<RadioButton>
{
    private bool? _previousValue;

    protected override void OnAttached()
    {
        base.OnAttached();

        AssociatedObject.PreviewMouseDown += AssociatedObject_PreviewMouseDown;
        AssociatedObject.Click += AssociatedObject_Click;
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();

        AssociatedObject.PreviewMouseDown -= AssociatedObject_PreviewMouseDown;
        AssociatedObject.Click -= AssociatedObject_Click;
    }

    private void AssociatedObject_PreviewMouseDown( object sender, MouseButtonEventArgs e )
    {
        // Recorded on the preview pass, before the button's own click handling sets IsChecked, so
        // the state from before the click is kept.
        _previousValue = AssociatedObject.IsChecked;
    }

    private void AssociatedObject_Click( object sender, RoutedEventArgs e )
    {
        // A checked button pressed again records true here and stays checked after the click, so
        // it is cleared; an unchecked one records false and stays checked.
        if( _previousValue is true )
        {
            AssociatedObject.IsChecked = false;
        }

        _previousValue = null;
    }
}
