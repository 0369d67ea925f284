/*
 * Makes Enter in a TextBox do nothing unless Shift is held, so only Shift+Enter inserts a line
 * break. Once the box has loaded, PreviewKeyDown switches AcceptsReturn off just before an
 * unshifted Return reaches the box. LostKeyboardFocus switches it back on. Unloaded drops both
 * handlers and re-arms Loaded, so the cycle repeats each time the box re-enters the tree.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors;

public class EnableAcceptsReturnWithShiftBehavior : Behavior<TextBox>
{
	protected override void OnAttached()
	{
		this.AssociatedObject.Loaded += this.AssociatedObject_Loaded;
		this.AssociatedObject.Unloaded += this.AssociatedObject_Unloaded;
	}

	protected override void OnDetaching()
	{
		this.AssociatedObject.Loaded -= this.AssociatedObject_Loaded;
		this.AssociatedObject.Unloaded -= this.AssociatedObject_Unloaded;
		this.AssociatedObject.PreviewKeyDown -= this.AssociatedObject_PreviewKeyDown;
		this.AssociatedObject.LostKeyboardFocus -= this.AssociatedObject_LostKeyboardFocus;
	}

	private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
	{
		// Loaded unsubscribes itself and Unloaded re-adds it, so the key and focus handlers are
		// attached once per load.
		this.AssociatedObject.Loaded -= this.AssociatedObject_Loaded;
		this.AssociatedObject.PreviewKeyDown += this.AssociatedObject_PreviewKeyDown;
		this.AssociatedObject.LostKeyboardFocus += this.AssociatedObject_LostKeyboardFocus;

		this.AssociatedObject.AcceptsReturn = true;
	}

	private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
	{
		this.AssociatedObject.PreviewKeyDown -= this.AssociatedObject_PreviewKeyDown;
		this.AssociatedObject.LostKeyboardFocus -= this.AssociatedObject_LostKeyboardFocus;
		// Removing before adding keeps at most one Loaded subscription, however many times
		// Unloaded fires.
		this.AssociatedObject.Loaded -= this.AssociatedObject_Loaded;
		this.AssociatedObject.Loaded += this.AssociatedObject_Loaded;
	}

	private void AssociatedObject_PreviewKeyDown(object sender, KeyEventArgs e)
	{
		if (this.AssociatedObject == null)
		{
			return;
		}

		var shiftPressed = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
		// PreviewKeyDown runs before the TextBox handles the key, so the flag is set in time:
		// Return alone gives false, Shift+Return gives true, and any other key gives true.
		this.AssociatedObject.AcceptsReturn = (e.Key is not Key.Return) || shiftPressed;
	}

	private void AssociatedObject_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
	{
		// Restores the flag so it is not left false after an unshifted Enter.
		this.AssociatedObject.AcceptsReturn = true;
	}
}
