/*
 * Subscribes a derived behavior's OnEvent to an event chosen by name at runtime on any Source
 * object. Changing Source or EventName rebuilds the subscription through reflection. It finds the
 * public event on Source's runtime type and binds OnEvent as a delegate of that event's handler
 * type. The target, event and delegate are kept so the same handler can be removed later.
 */
using System;
using System.Reflection;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using NeverTranslateNS;

namespace WPFCommonControls.AttachedBehaviors;

/// <summary>
/// Using this behavior requires derived behaviors to name their event methods "OnEvent".
/// For example:
///
/// protected override void OnEvent(object sender, EventArgs args)
/// {
///     // See event source
/// }
/// </summary>
public abstract class EventListeningBehavior : Behavior<FrameworkElement>
{
	public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
		"Source",
		typeof(object),
		typeof(EventListeningBehavior),
		new PropertyMetadata(null, OnSourceChanged)
	);

	public object Source
	{
		get => this.GetValue(SourceProperty);
		set => this.SetValue(SourceProperty, value);
	}

	private static void OnSourceChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		var behavior = ((EventListeningBehavior)sender);
		behavior.UpdateEventListener();
	}

	public static readonly DependencyProperty EventNameProperty = DependencyProperty.Register(
		"EventName",
		typeof(string),
		typeof(EventListeningBehavior),
		new PropertyMetadata(string.Empty, OnEventNameChanged)
	);

	public string EventName
	{
		get => (string)this.GetValue(EventNameProperty);
		set => this.SetValue(EventNameProperty, value);
	}

	private static void OnEventNameChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		var behavior = (EventListeningBehavior)sender;
		behavior.UpdateEventListener();
	}

	private void UpdateEventListener()
	{
		// The old handler is removed before any new one is added, so a Source or EventName change
		// never leaves two subscriptions.
		this._currentEvent?.RemoveEventHandler(this._currentTarget, this._currentDelegate);

		// A null Source or empty EventName leaves nothing subscribed.
		if ((this.Source == null) || (string.IsNullOrEmpty(this.EventName)))
		{
			return;
		}

		this._currentTarget = this.Source;
		// GetEvent returns null for an unknown name, and then nothing is subscribed.
		this._currentEvent = this._currentTarget.GetType().GetEvent(this.EventName);
		if (this._currentEvent != null)
		{
			var onEventMethod = this.GetType().GetMethod(NeverTranslateClass.NeverTranslate("OnEvent"), BindingFlags.Instance | BindingFlags.NonPublic );
			// Binding the (object, EventArgs) method to the event's handler type relies on
			// delegate parameter variance. CreateDelegate throws for a handler type that cannot
			// take this method.
			this._currentDelegate = Delegate.CreateDelegate(this._currentEvent.EventHandlerType, this, onEventMethod);
			this._currentEvent.AddEventHandler(this._currentTarget, this._currentDelegate);
		}
	}

	protected override void OnAttached()
	{
		base.OnAttached();
		this.UpdateEventListener();
	}

	protected override void OnDetaching()
	{
		this._currentEvent?.RemoveEventHandler(this._currentTarget, this._currentDelegate);
		this._currentEvent = null;
		base.OnDetaching();
	}

	protected abstract void OnEvent(object sender, EventArgs args);

	/// <summary>
	/// These three fields always describe the live subscription together. The event is null when
	/// there is none.
	/// </summary>
	private EventInfo _currentEvent;
	private Delegate _currentDelegate;
	private object _currentTarget;
}
