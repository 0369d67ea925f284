/*
 * Accepts a typed name unless, once trimmed, it equals one of CollisionNames, ignoring case under
 * the current culture. Null, non-string or blank input passes, so another rule must reject empty
 * names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;

namespace WPFCommonControls.ValidationRules
{
	public class CollisionValidationRule : ValidationRule
	{
		/// <summary>
		/// Must be set before validation runs, or the loop throws; entries are compared as stored,
		/// without trimming.
		/// </summary>
		public IEnumerable<string> CollisionNames { get; set; }
		public string ErrorMessage { get; set; }

		public override ValidationResult Validate ( object value , CultureInfo cultureInfo )
		{
			// comparison is meaningless if value is empty or null
			string name = value as string;
			if (name == null)
				return new ValidationResult ( true , null );

			string trimmedName = name.Trim();
			if (string.IsNullOrEmpty(trimmedName))
				return new ValidationResult ( true , null );

			// actual comparison
			foreach (string otherName in CollisionNames)
			{
				// Example: "  Report " trims to "Report" and collides with an entry "report".
				if (otherName.Equals(trimmedName, StringComparison.CurrentCultureIgnoreCase))
					return new ValidationResult ( false , ErrorMessage );
			}

			return new ValidationResult ( true , null );
		}
	}
}
