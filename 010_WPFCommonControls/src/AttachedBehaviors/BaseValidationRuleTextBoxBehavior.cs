/*
 * Gives a TextBox live validation. A subclass supplies a ValidationRule, and while
 * ForceValidateOnTextChanged is true, each text change runs that rule on the raw text. The result
 * marks or clears an error on the Text binding directly, so errors show as the user types.
 * Detaching removes the handler, clears any error it set and drops the rule.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors;

public abstract class BaseValidationRuleTextBoxBehavior : Behavior<TextBox>
{
	protected ValidationRule _validationRule;

	public static readonly DependencyProperty ForceValidateOnTextChangedProperty = DependencyProperty.Register(
		nameof(ForceValidateOnTextChanged),
		typeof(bool),
		typeof(BaseValidationRuleTextBoxBehavior),
		new PropertyMetadata(true)
	);

	public bool ForceValidateOnTextChanged
	{
		get => (bool)GetValue(ForceValidateOnTextChangedProperty);
		set => SetValue(ForceValidateOnTextChangedProperty, value);
	}

	protected abstract ValidationRule CreateValidationRule();

	protected override void OnAttached()
	{
		_validationRule = CreateValidationRule();

		// This value is read once here, so the subscription follows its value at attach time.
		if (ForceValidateOnTextChanged)
		{
			AssociatedObject.TextChanged += OnTextBoxTextChanged;
		}

		base.OnAttached();
	}

	private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
	{
		var textBox = (TextBox)sender;

		var binding = textBox.GetBindingExpression(TextBox.TextProperty);
		// Without a binding on Text there is no expression to attach an error to.
		if (binding is null)
		{
			return;
		}

		var validationResult = _validationRule.Validate(textBox.Text, CultureInfo.CurrentCulture);

		if (validationResult == ValidationResult.ValidResult)
		{
			Validation.ClearInvalid(binding);
		}
		else
		{
			Validation.MarkInvalid(binding, new ValidationError(_validationRule, binding, validationResult.ErrorContent, null));
		}
	}

	protected override void OnDetaching()
	{
		if (ForceValidateOnTextChanged)
		{
			AssociatedObject.TextChanged -= OnTextBoxTextChanged;
			var binding = AssociatedObject?.GetBindingExpression(TextBox.TextProperty);
			if (binding is not null)
			{
				Validation.ClearInvalid(binding);
			}
		}
		_validationRule = null;

		base.OnDetaching();
	}
}
