/*
 * Selects all of a TextBox's text whenever it gains focus.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors;

public class SelectAllOnFocusTextBoxBehavior : Behavior<TextBox>
{
    protected override void OnAttached()
    {
        AssociatedObject.GotFocus += AssociatedObjectOnGotFocus;
    }

    protected override void OnDetaching()
    {
        AssociatedObject.GotFocus -= AssociatedObjectOnGotFocus;
    }

    private void AssociatedObjectOnGotFocus( object sender, RoutedEventArgs routedEventArgs )
    {
        // The selection is queued on the dispatcher instead of made at once, so it runs after the
        // focus event has finished being handled.
        Dispatcher.BeginInvoke( () => AssociatedObject.SelectAll() );
    }
}
