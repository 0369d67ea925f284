/*
 * Event arguments that carry whether validated text is valid.
 */
using System;

namespace OutputCommon.ValidationRules
{
	internal sealed class TextValidationArgs : EventArgs
	{
		public bool IsValid { get; set; }
	}
}
