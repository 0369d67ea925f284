/*
 * Each click of the toggle button makes it the PlacementTarget of the Popup property. One popup
 * shared by several buttons is then positioned against whichever button was clicked last.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors;

public class ToggleButtonSetPlacementTargetToSelfOnClickBehavior : Behavior<ToggleButton>
{
    private ToggleButton _attachedButton;

    public static readonly DependencyProperty PopupProperty = DependencyProperty.Register(
        nameof(Popup),
        typeof( Popup ),
        typeof( ToggleButtonSetPlacementTargetToSelfOnClickBehavior ),
        new PropertyMetadata( null ) );

    public Popup Popup
    {
        get => (Popup)GetValue( PopupProperty );
        set => SetValue( PopupProperty, value );
    }

    protected override void OnAttached()
    {
        _attachedButton = AssociatedObject;

        _attachedButton.Click += OnAttachedButtonClick;

        base.OnAttached();
    }

    protected override void OnDetaching()
    {
        _attachedButton.Click -= OnAttachedButtonClick;

        base.OnDetaching();
    }

    private void OnAttachedButtonClick( object sender, RoutedEventArgs routedEventArgs )
    {
        // The target is reassigned on every click instead of once at attachment, so any change
        // made by another button in between is overridden.
        Popup.PlacementTarget = _attachedButton;
    }
}
