/*
 * User control whose title and description bindings share one validation rule, supplied through a
 * dependency property.
 */
using System.Windows;
using System.Windows.Controls;

namespace OutputCommon.UI
{
	internal partial class TitleAndDescriptionControl : UserControl
	{
		public static readonly DependencyProperty ValidationRuleProperty =
			DependencyProperty.Register("ValidationRule", typeof(ValidationRule), typeof(TitleAndDescriptionControl), new PropertyMetadata(OnValidationRuleChanged));

		public TitleAndDescriptionControl()
		{
			InitializeComponent();
		}

		public ValidationRule ValidationRule
		{
			get => (ValidationRule)GetValue(ValidationRuleProperty);
			set => SetValue(ValidationRuleProperty, value);
		}

		/// <summary>
		/// Each new non-null rule is appended to both bindings' rule lists. Earlier rules are never
		/// removed, so setting the property twice leaves both rules active. Setting it to null does
		/// nothing.
		/// </summary>
		private static void OnValidationRuleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (!(d is TitleAndDescriptionControl titleAndDescriptionControl))
			{
				return;
			}

			if (!(e.NewValue is ValidationRule validationRule))
			{
				return;
			}

			titleAndDescriptionControl.TitleBinding.ValidationRules.Add(validationRule);
			titleAndDescriptionControl.DescriptionBinding.ValidationRules.Add(validationRule);
		}
	}
}
