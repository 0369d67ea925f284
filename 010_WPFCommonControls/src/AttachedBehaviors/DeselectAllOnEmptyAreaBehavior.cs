/*
 * Clears a ListView's selection when a mouse press and release happen with no selection change
 * between them. MouseDown records the press and SelectionChanged forgets it. MouseUp clears
 * SelectedItem only if a press is still recorded, which means the press itself did not change the
 * selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors;

public class DeselectAllOnEmptyAreaBehavior : Behavior<ListView>
{
	private Point? _mouseWasDown;

	protected override void OnAttached()
	{
		AssociatedObject.SelectionChanged += AssociatedObject_SelectionChanged;
		AssociatedObject.MouseDown += AssociatedObject_MouseDown;
		AssociatedObject.MouseUp += AssociatedObject_MouseUp;
	}

	private void AssociatedObject_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		_mouseWasDown = null;
	}

	private void AssociatedObject_MouseDown(object sender, MouseButtonEventArgs e)
	{
		_mouseWasDown = e.GetPosition(AssociatedObject);
	}

	private void AssociatedObject_MouseUp(object sender, MouseButtonEventArgs e)
	{
		if (_mouseWasDown.HasValue)
		{
			AssociatedObject.SelectedItem = null;
		}
	}

	protected override void OnDetaching()
	{
		AssociatedObject.SelectionChanged -= AssociatedObject_SelectionChanged;
		AssociatedObject.MouseDown -= AssociatedObject_MouseDown;
		AssociatedObject.MouseUp -= AssociatedObject_MouseUp;
	}
}
