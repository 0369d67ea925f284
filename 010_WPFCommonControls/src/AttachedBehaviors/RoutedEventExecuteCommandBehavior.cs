/*
 * Runs an ICommand whenever a chosen routed event reaches the element this behavior is attached
 * to. The RoutedEvent property picks the event; changing it removes the handler for the old event
 * and adds one for the new. OnAttached adds the first handler once the element is known. Each time
 * the event arrives, Command is checked with CanExecute and then run with CommandParameter.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors;

public class RoutedEventExecuteCommandBehavior : Behavior<UIElement>
{
    public static readonly DependencyProperty RoutedEventProperty = DependencyProperty.Register(
        nameof(RoutedEvent),
        typeof( RoutedEvent ),
        typeof( RoutedEventExecuteCommandBehavior ),
        new PropertyMetadata( null, OnRoutedEventChanged ) );

    public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
        nameof(Command),
        typeof( ICommand ),
        typeof( RoutedEventExecuteCommandBehavior ),
        new PropertyMetadata( null ) );

    public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
        nameof(CommandParameter),
        typeof( object ),
        typeof( RoutedEventExecuteCommandBehavior ),
        new PropertyMetadata( null ) );

    private UIElement _attachedElement;

    protected override void OnAttached()
    {
        _attachedElement = AssociatedObject;
        AddHandlerForRoutedEvent();
    }

    protected override void OnDetaching()
    {
        RemoveHandlerForRoutedEvent( RoutedEvent );
        _attachedElement = null;
        base.OnDetaching();
    }

    public RoutedEvent RoutedEvent
    {
        get => (RoutedEvent)GetValue( RoutedEventProperty );
        set => SetValue( RoutedEventProperty, value );
    }

    /// <summary>
    /// Runs both before and after attachment. Before OnAttached the stored element is null, so both
    /// helpers return early and OnAttached registers the handler instead.
    /// </summary>
    private static void OnRoutedEventChanged( DependencyObject sender, DependencyPropertyChangedEventArgs e )
    {
        ( (RoutedEventExecuteCommandBehavior)sender ).RemoveHandlerForRoutedEvent( (RoutedEvent)e.OldValue );
        ( (RoutedEventExecuteCommandBehavior)sender ).AddHandlerForRoutedEvent();
    }

    private void RemoveHandlerForRoutedEvent( RoutedEvent e )
    {
        if( e == null || _attachedElement == null )
        {
            return;
        }

        // A new delegate for the same method and instance compares equal to the one added earlier,
        // so this removes that handler.
        _attachedElement.RemoveHandler( e, new RoutedEventHandler( AttachedElementEventHandler ) );
    }
    
    private void AddHandlerForRoutedEvent()
    {
        if( RoutedEvent == null || _attachedElement == null )
        {
            return;
        }

        // With this two-argument overload, events that another listener has already marked handled
        // do not reach the command.
        _attachedElement.AddHandler( RoutedEvent, new RoutedEventHandler( AttachedElementEventHandler ) );
    }

    public ICommand Command
    {
        get => (ICommand)GetValue( CommandProperty );
        set => SetValue( CommandProperty, value );
    }

    public object CommandParameter
    {
        get => GetValue( CommandParameterProperty );
        set => SetValue( CommandParameterProperty, value );
    }

    private void AttachedElementEventHandler( object sender, RoutedEventArgs e )
    {
        // CanExecute is asked on every event, so a command that is disabled at that moment is
        // skipped silently instead of run.
        if( Command == null || !Command.CanExecute( CommandParameter ) )
        {
            return;
        }

        Command.Execute( CommandParameter );
    }
}
