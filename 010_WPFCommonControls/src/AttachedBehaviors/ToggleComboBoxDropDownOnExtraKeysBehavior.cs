/*
 * Lets Enter and Space open and close a ComboBox's drop-down. Each key is enabled separately
 * through AllowEnter and AllowSpace, and both are off by default.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors;

public class ToggleComboBoxDropDownOnExtraKeysBehavior : Behavior<ComboBox>
{
    public static readonly DependencyProperty AllowEnterProperty = DependencyProperty.Register(
        nameof(AllowEnter),
        typeof( bool ),
        typeof( ToggleComboBoxDropDownOnExtraKeysBehavior ),
        new PropertyMetadata( false ) );

    public static readonly DependencyProperty AllowSpaceProperty = DependencyProperty.Register(
        nameof(AllowSpace),
        typeof( bool ),
        typeof( ToggleComboBoxDropDownOnExtraKeysBehavior ),
        new PropertyMetadata( false ) );

    public bool AllowEnter
    {
        get => (bool)GetValue( AllowEnterProperty );
        set => SetValue( AllowEnterProperty, value );
    }

    public bool AllowSpace
    {
        get => (bool)GetValue( AllowSpaceProperty );
        set => SetValue( AllowSpaceProperty, value );
    }

    protected override void OnAttached()
    {
        AssociatedObject.KeyDown += OnKeyDown;
    }

    protected override void OnDetaching()
    {
        AssociatedObject.KeyDown -= OnKeyDown;
    }

    private void OnKeyDown( object sender, KeyEventArgs e )
    {
        // Auto-repeated key-downs from a held key are ignored, so holding Enter flips the
        // drop-down once instead of opening and closing it repeatedly.
        if( e.IsRepeat )
        {
            return;
        }

        // && binds tighter than ||, so each key counts only when its own flag is set. Marking the
        // event handled keeps later handlers up the tree from also acting on the key.
        if( AllowEnter && e.Key == Key.Enter || AllowSpace && e.Key == Key.Space )
        {
            AssociatedObject.IsDropDownOpen = !AssociatedObject.IsDropDownOpen;
            e.Handled = true;
        }
    }
}
