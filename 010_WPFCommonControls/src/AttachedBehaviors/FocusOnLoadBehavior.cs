/*
 * Moves keyboard focus to an element each time it raises Loaded.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors;

public class FocusOnLoadBehavior : Behavior<FrameworkElement>
{
	private FrameworkElement _attachedElement;
	
	protected override void OnAttached()
	{
		this._attachedElement = this.AssociatedObject;
		this._attachedElement.Loaded += this.AttachedElement_Loaded;
		
		base.OnAttached();
	}

	protected override void OnDetaching()
	{
		this._attachedElement.Loaded -= this.AttachedElement_Loaded;
		
		base.OnDetaching();
	}
	
	private void AttachedElement_Loaded(object sender, RoutedEventArgs e)
	{
		// The result of Focus is ignored. If the element cannot take focus, nothing happens.
		this._attachedElement.Focus();
	}
}
