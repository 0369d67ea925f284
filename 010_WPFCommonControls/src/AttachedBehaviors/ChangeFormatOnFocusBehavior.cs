/*
 * Swaps the StringFormat of a TextBox's Text binding when focus changes. It builds a new binding
 * with the other format and sets it in place of the current one. Attaching applies UnfocusedFormat
 * immediately; after that, GotFocus installs FocusedFormat and LostFocus restores UnfocusedFormat.
 * Text must already be bound through a Binding, since both handlers read its ParentBinding.
 * Example: with FocusedFormat {0} and UnfocusedFormat {0:N2}, a value of 1234.5 shows as 1234.5
 * while editing and as 1,234.50 otherwise in an en-US culture.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors;

/// <summary>
/// Changes the formatting of text while focused vs while unfocused.
/// </summary>
/// <remarks>
/// Tip: Use <a href="https://www.w3.org/International/questions/qa-markup-direction#css">markup-direction</a> to display text in an RTL textbox.
/// </remarks>
public class ChangeFormatOnFocusBehavior : Behavior<TextBox>
{
	public static readonly DependencyProperty UnfocusedFormatProperty =
		DependencyProperty.Register(nameof(UnfocusedFormat), typeof(string), typeof(ChangeFormatOnFocusBehavior));

	public string UnfocusedFormat
	{
		get => (string)GetValue(UnfocusedFormatProperty);
		set => SetValue(UnfocusedFormatProperty, value);
	}

	public static readonly DependencyProperty FocusedFormatProperty =
		DependencyProperty.Register(nameof(FocusedFormat), typeof(string), typeof(ChangeFormatOnFocusBehavior));

	public string FocusedFormat
	{
		get => (string)GetValue(FocusedFormatProperty);
		set => SetValue(FocusedFormatProperty, value);
	}

	/// <summary>
	/// A Binding cannot be changed once it is in use, so each listed property is carried over to a
	/// fresh instance with only StringFormat replaced.
	/// </summary>
	private static Binding CopyOfBindingWithNewStringFormat(Binding oldBinding, string stringFormat)
	{
		Binding newRet = new Binding
		{
			Path = oldBinding.Path,
			StringFormat = stringFormat,
			Mode = oldBinding.Mode,
			AsyncState = oldBinding.AsyncState,
			BindingGroupName = oldBinding.BindingGroupName,
			BindsDirectlyToSource = oldBinding.BindsDirectlyToSource,
			Converter = oldBinding.Converter,
			ConverterParameter = oldBinding.ConverterParameter,
			ConverterCulture = oldBinding.ConverterCulture,
			FallbackValue = oldBinding.FallbackValue,
			IsAsync = oldBinding.IsAsync,
			NotifyOnSourceUpdated = oldBinding.NotifyOnSourceUpdated,
			NotifyOnTargetUpdated = oldBinding.NotifyOnTargetUpdated,
			NotifyOnValidationError = oldBinding.NotifyOnValidationError,
			TargetNullValue = oldBinding.TargetNullValue,
			UpdateSourceExceptionFilter = oldBinding.UpdateSourceExceptionFilter,
			UpdateSourceTrigger = oldBinding.UpdateSourceTrigger,
			ValidatesOnDataErrors = oldBinding.ValidatesOnDataErrors,
			ValidatesOnExceptions = oldBinding.ValidatesOnExceptions,
			XPath = oldBinding.XPath
		};
		// Only one of ElementName, Source and RelativeSource may be set on a Binding, so only the
		// first one present is copied, with ElementName taking precedence.
		if (oldBinding.ElementName != null)
		{
			newRet.ElementName = oldBinding.ElementName;
		}
		else if (oldBinding.Source != null)
		{
			newRet.Source = oldBinding.Source;
		}
		else if (oldBinding.RelativeSource != null)
		{
			newRet.RelativeSource = oldBinding.RelativeSource;
		}
		return newRet;
	}

	private void OnGotFocus(object sender, EventArgs e)
	{
		var theBinding = AssociatedObject.GetBindingExpression(TextBox.TextProperty).ParentBinding;
		AssociatedObject.SetBinding(TextBox.TextProperty, CopyOfBindingWithNewStringFormat(theBinding, FocusedFormat));
	}

	private void OnLostFocus(object sender, EventArgs e)
	{
		var theBinding = AssociatedObject.GetBindingExpression(TextBox.TextProperty).ParentBinding;
		AssociatedObject.SetBinding(TextBox.TextProperty, CopyOfBindingWithNewStringFormat(theBinding, UnfocusedFormat));
	}

	protected override void OnAttached()
	{
		// Applies the unfocused format before any focus event arrives.
		OnLostFocus(null, null);
		AssociatedObject.GotFocus += OnGotFocus;
		AssociatedObject.LostFocus += OnLostFocus;
		base.OnAttached();
	}

	protected override void OnDetaching()
	{
		AssociatedObject.GotFocus -= OnGotFocus;
		AssociatedObject.LostFocus -= OnLostFocus;
		base.OnDetaching();
	}
}
