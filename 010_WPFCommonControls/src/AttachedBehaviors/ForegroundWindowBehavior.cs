/*
 * Brings a Window to the foreground when it raises Loaded, by passing its native handle to the
 * User32 wrapper.
 */
using System.Windows;
using System.Windows.Interop;
using Microsoft.Xaml.Behaviors;
using ObsaDex.Win32;

namespace WPFCommonControls.AttachedBehaviors;

public class ForegroundWindowBehavior : Behavior<Window>
{
	protected override void OnAttached()
	{
		if (this.AssociatedObject == null)
		{
			return;
		}

		this.AssociatedObject.Loaded += AssociatedObject_Loaded;
	}

	private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
	{
		var helper = new WindowInteropHelper(this.AssociatedObject);
		// WindowInteropHelper gives the HWND of the loaded window, which SetForegroundWindow
		// needs.
		User32.SetForegroundWindow(helper.Handle);
	}

	protected override void OnDetaching()
	{
		if (this.AssociatedObject == null)
		{
			return;
		}
		this.AssociatedObject.Loaded -= AssociatedObject_Loaded;
	}
}
