/*
 * Element that carries a validation error message as a dependency property defaulting to an empty
 * string, so the message can be bound.
 */
using System.Windows;

namespace OutputCommon.ValidationRules
{
	internal sealed class ErrorMessageContainer : FrameworkElement
	{
		public static readonly DependencyProperty ErrorMessageProperty =
			DependencyProperty.Register("ErrorMessage", typeof(string), typeof(ErrorMessageContainer), new PropertyMetadata(string.Empty));

		public string ErrorMessage
		{
			get => (string)GetValue(ErrorMessageProperty);
			set => SetValue(ErrorMessageProperty, value);
		}
	}
}
