/*
 * Commits a bound property: it pushes the target value to the source, or, when the binding already
 * has a validation error, reloads the target from the source instead.
 */
using System.Windows;

namespace WPFCommonControls.AttachedBehaviors;

internal class BindingUpdater<T> where T : FrameworkElement
{
	public static void Update(T frameworkElement, DependencyProperty dependencyProperty)
	{
		var bindingExpression = frameworkElement.GetBindingExpression(dependencyProperty);
		if (bindingExpression is not null)
		{
			if (!bindingExpression.HasValidationError)
			{
				bindingExpression.UpdateSource();
			}
			else
			{
				bindingExpression.UpdateTarget();
			}
		}
	}
}
