/*
 * Runs an ICommand on every text change the user makes while a TextBox has focus. TextChanged is
 * subscribed on GotFocus and removed on LostFocus. As a result, text changes that happen while the
 * box lacks focus, such as binding updates, do not run the command. CommandParameter is passed to
 * both CanExecute and Execute.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors;

public class FireCommandOnUserInputTextBoxBehavior : Behavior<TextBox>
{
	public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
		nameof(Command),
		typeof(ICommand),
		typeof(FireCommandOnUserInputTextBoxBehavior),
		new PropertyMetadata(null)
	);

	public ICommand Command
	{
		get => (ICommand)this.GetValue(CommandProperty);
		set => this.SetValue(CommandProperty, value);
	}

	public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
		nameof(CommandParameter),
		typeof(object),
		typeof(FireCommandOnUserInputTextBoxBehavior),
		new PropertyMetadata(null)
	);

	public object CommandParameter
	{
		get => this.GetValue(CommandParameterProperty);
		set => this.SetValue(CommandParameterProperty, value);
	}

	protected override void OnAttached()
	{
		// The box is cached so detaching can unhook the same instance.
		this._attachedTextBox = this.AssociatedObject;
		this._attachedTextBox.GotFocus += OnAttachedTextBoxGotFocus;
		this._attachedTextBox.LostFocus += OnAttachedTextBoxLostFocus;

		base.OnAttached();
	}

	protected override void OnDetaching()
	{
		this._attachedTextBox.GotFocus -= OnAttachedTextBoxGotFocus;
		this._attachedTextBox.LostFocus -= OnAttachedTextBoxLostFocus;
		// The box may still have focus at detach, so the focus-time TextChanged handler is removed
		// here too.
		this._attachedTextBox.TextChanged -= OnAttachedTextBoxTextChanged;
		
		base.OnDetaching();
	}

	private void OnAttachedTextBoxGotFocus(object sender, RoutedEventArgs routedEventArgs)
	{
		// This subscription is focus-bound, so it is not added in OnAttached.
		this._attachedTextBox.TextChanged += OnAttachedTextBoxTextChanged;
	}

	private void OnAttachedTextBoxLostFocus(object sender, RoutedEventArgs routedEventArgs)
	{
		this._attachedTextBox.TextChanged -= OnAttachedTextBoxTextChanged;
	}

	private void OnAttachedTextBoxTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
	{
		// do not try executing Command if CanExecute false
		if ((Command != null) && Command.CanExecute(CommandParameter))
		{
			Command.Execute(CommandParameter);
		}
	}

	private TextBox _attachedTextBox;
}
