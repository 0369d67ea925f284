/*
 * Adds a hex colour check to a TextBox through the base validation behavior. CreateValidationRule
 * supplies a HexColorValidationRule carrying the current UseAlpha. Changing UseAlpha after the
 * rule exists re-runs the base detach and attach.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using CommonManagedRes;
using WPFCommonControls.Utilities;

namespace WPFCommonControls.AttachedBehaviors;

public class HexColorValidationRuleBehavior : BaseValidationRuleTextBoxBehavior
{
	public static readonly DependencyProperty UseAlphaProperty = DependencyProperty.Register(
		"UseAlpha",
		typeof(bool),
		typeof(HexColorValidationRuleBehavior),
		new PropertyMetadata((object)false, OnUseAlphaChanged)
	);

	public bool UseAlpha
	{
		get => (bool)this.GetValue(UseAlphaProperty);
		set => this.SetValue(UseAlphaProperty, value);
	}

	private static void OnUseAlphaChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		var behavior = (HexColorValidationRuleBehavior)sender;
		behavior.OnUseAlphaChanged();
	}

	private void OnUseAlphaChanged()
	{
		// Recreate the validation rule if it has already been created
		if (this._validationRule != null)
		{
			// Detach comes before attach so the existing rule goes before its replacement is
			// created.
			base.OnDetaching();
			base.OnAttached();
		}
	}

	/// <summary>
	/// The UseAlpha value is copied into the rule when the rule is created, so later changes need
	/// the rebuild above.
	/// </summary>
	protected override ValidationRule CreateValidationRule()
	{
		return new HexColorValidationRule
		{
			UseAlpha = this.UseAlpha
		};
	}

	private class HexColorValidationRule : ValidationRule
	{
		public bool UseAlpha { get; set; }

		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			var textBoxValue = (string)value;
			// Leading and trailing spaces are allowed.
			textBoxValue = textBoxValue.Trim();
			try
			{
				// The text is valid only if NonAlphaHexStringToColor does not throw.
				ColorConverter.NonAlphaHexStringToColor(textBoxValue);
			}
			catch (Exception)
			{
				// UseAlpha chooses only which resource message is reported on failure.
				return this.UseAlpha ? new ValidationResult(false, CommonManagedRes.WPFCommonControls.HexColorAlphaValidationRuleText) : new ValidationResult(false, CommonManagedRes.WPFCommonControls.HexColorValidationRuleText);
			}

			return new ValidationResult(true, null);
		}
	}
}
