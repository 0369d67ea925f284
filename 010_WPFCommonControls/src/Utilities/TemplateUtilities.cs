/*
 * Declares two attached double properties, CornerRadius and ErrorOpacity, both defaulting to 0.
 * Templates and styles can set them on any UIElement and read them back. The static Get and Set
 * pairs are what let XAML use them as attached properties.
 */
using System.Windows;

namespace WPFCommonControls.Utilities
{
	static public class TemplateUtilities
	{
		/// <summary>
		/// Holds a single radius as a double, not the four-corner CornerRadius structure.
		/// </summary>
		public static readonly DependencyProperty CornerRadiusProperty =
		DependencyProperty.RegisterAttached("CornerRadius", typeof(double), typeof(TemplateUtilities), new PropertyMetadata(0.0));

		public static void SetCornerRadius(UIElement element, double value)
        {
            element.SetValue(CornerRadiusProperty, value);
        }

        public static double GetCornerRadius(UIElement element)
        {
            return (double)element.GetValue(CornerRadiusProperty);
        }

		public static readonly DependencyProperty ErrorOpacityProperty =
			DependencyProperty.RegisterAttached("ErrorOpacity", typeof(double), typeof(TemplateUtilities), new PropertyMetadata(0.0));

		public static void SetErrorOpacity(UIElement element, double value)
		{
			element.SetValue(ErrorOpacityProperty, value);
		}

		public static double GetErrorOpacity(UIElement element)
		{
			return (double)element.GetValue(ErrorOpacityProperty);
		}
	}
}
