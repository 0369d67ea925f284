/*
 * Validation rule that fails when the text contains '<' or '>' and reports the container's
 * message. Null or non-string values count as empty and pass.
 */
using System.Globalization;
using System.Windows.Controls;

namespace OutputCommon.ValidationRules
{
	internal sealed class ContainsHtmlTagsValidationRule : ValidationRule
	{
		private static readonly char[] _htmlTagChars = { '<', '>' };

		/// <summary>
		/// The message comes from a dependency-property holder whose default is an empty string.
		/// </summary>
		public ErrorMessageContainer ErrorMessageContainer { get; set; } = new ErrorMessageContainer();

		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			string text = value as string ?? string.Empty;

			if (text.IndexOfAny(_htmlTagChars) < 0)
			{
				return new ValidationResult(true, null);
			}

			return new ValidationResult(false, ErrorMessageContainer.ErrorMessage);
		}
	}
}
