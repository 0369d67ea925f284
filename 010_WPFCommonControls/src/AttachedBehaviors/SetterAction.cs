/*
 * A trigger action that, when fired, writes Value into the chosen dependency property of the
 * target element after converting it to that property's type. Nothing happens while Condition is
 * false; it defaults to true.
 */
using System;
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors;

public class SetterAction : TargetedTriggerAction<FrameworkElement>
{
    /// <summary>
    /// A plain CLR property, not a dependency property, so it cannot be bound; it must be set
    /// before the action fires.
    /// </summary>
    public DependencyProperty Property { get; set; }

    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
        nameof(Value),
        typeof( object ),
        typeof( SetterAction ),
        new PropertyMetadata( null ) );

    public object Value
    {
        get => GetValue( ValueProperty );
        set => SetValue( ValueProperty, value );
    }

    public static readonly DependencyProperty ConditionProperty =
        DependencyProperty.Register(
            nameof(Condition),
            typeof( bool ),
            typeof( SetterAction ),
            new PropertyMetadata( true ) );

    public bool Condition
    {
        get => (bool)GetValue( ConditionProperty );
        set => SetValue( ConditionProperty, value );
    }

    protected override void Invoke( object parameter )
    {
        if( !Condition )
        {
            return;
        }

        // Convert.ChangeType does not accept Nullable<T> as a target type, so for a nullable
        // property the value is converted to the underlying type and a null Value is written as
        // null. For example, the string "3" for a double? property becomes 3.0.
        if( Property!.PropertyType.IsGenericType && Property.PropertyType.GetGenericTypeDefinition() == typeof( Nullable<> ) )
        {
            Target.SetValue( Property, Value == null ? null : ConvertValue( Property.PropertyType.GetGenericArguments()[0] ) );
        }
        else
        {
            Target.SetValue( Property, ConvertValue( Property.PropertyType ) );
        }
    }

    // A value of the type already is kept, a string names an enum member, anything else goes through Convert.ChangeType.
    private object ConvertValue( Type type )
    {
        return type.IsInstanceOfType( Value ) ? Value
            : type.IsEnum && Value is string text ? Enum.Parse( type, text, true )
            : Convert.ChangeType( Value, type );
    }
}
