/*
 * A trigger action that, when its trigger fires, raises the routed event held in Event on the
 * associated element. This lets an interactivity trigger reach event handlers on a control that
 * offers no command. The trigger's parameter is ignored, and the event args carry only the event.
 */
namespace SnagitCommonDotNet.Actions
{
    using System.Windows;
    using System.Windows.Interactivity;

    /// <summary>
    /// Raises an event on message in the event trigger.
    /// </summary>
    /// <remarks>
    /// This class is meant to be used in an EventTrigger. It will simply raise a predetermined event when the 
    /// event is invoked. You can use this to trigger event handlers on controls that don't have specific commands.
    /// </remarks>
	public class RaiseEventAction : TriggerAction<FrameworkElement>
    {
        /// <summary>
        /// Gets or sets the event.
        /// </summary>
        public RoutedEvent Event { get; set; }

        /// <summary>
        /// Invokes the action.
        /// </summary>
        /// <param name="parameter">The parameter to the action. If the action does not require a parameter, the parameter may be set to a null reference.</param>
        protected override void Invoke(object parameter)
        {
            // Event must be set before the trigger fires. RaiseEvent marks the associated element
            // as the source of the new args.
            AssociatedObject.RaiseEvent(new RoutedEventArgs(Event));
        }
    }
}
