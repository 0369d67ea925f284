/*
 * Accepts a trimmed, non-empty string with no slash, backslash, colon, asterisk, question mark,
 * double quote, angle bracket, pipe or period; null, non-string and blank values fail with the
 * localized warning.
 */
using CommonManagedRes;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace WPFCommonControls.ValidationRules
{
	public class CrossPlatformFileSafeValidationRule : ValidationRule
	{
		const string ValidStringRegex = @"^[^\/\\:*?""<>|.]+$";

		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			bool match = false;
			string? str = value as string;
			if (str != null)
			{
				str = str.Trim();
				// Inner spaces still match, so "my file" passes.
				match = Regex.IsMatch(str, ValidStringRegex);
			}

			if (!match)
				return new ValidationResult(false, CommonManagedRes.WPFCommonControls.CrossPlatformFileSafeValidationRuleWarning);

			return new ValidationResult(true, null);
		}
	}
}
