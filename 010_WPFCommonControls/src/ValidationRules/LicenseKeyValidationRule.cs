/*
 * Accepts a trimmed key of five groups of five ASCII letters or digits, each of the first four
 * optionally followed by one hyphen, or the word reset in any case. Null, blank or other input
 * fails with the localized key message.
 */
using CommonManagedRes;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace WPFCommonControls.ValidationRules
{
	public class LicenseKeyValidationRule : ValidationRule
	{
		// The following pattern is used to verify proper SNAG keys entered in sign in windows and activation dialogs
		const string ValidKeyRegex = @"^((([A-Za-z0-9]){5}\-?){4}[A-Za-z0-9]{5})$";

		// Support an invalid key, "reset" which can be entered to reset the time and game trial for debugging
		const string ValidResetKeyRegex = @"^reset$";

		public override ValidationResult Validate ( object value , CultureInfo cultureInfo )
		{
			bool match = false;
			string? str = value as string;
			if (str != null)
			{
				str = str.Trim();
				// Example: "ABCDE-12345-fghij-KLMNO-pqrst" and the same 25 characters without
				// hyphens both match, but a doubled or trailing hyphen fails; ToLower lets "RESET"
				// match the lowercase pattern.
				match = Regex.IsMatch(str, ValidKeyRegex) || Regex.IsMatch(str.ToLower(), ValidResetKeyRegex);
			}

			if (!match)
				return new ValidationResult ( false , CommonManagedRes.WPFCommonControls.KeyValidationRuleText );
			return new ValidationResult ( true , null );
		}
	}
}
