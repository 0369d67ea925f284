/*
 * Replaces a control's Template with a ControlTemplate resource whose key is built from the bound
 * enum. It follows the same flow as the style variant: it runs on attach, on Loaded and on
 * BoundEnum change, only once the control is loaded. Here the suffix is always the
 * NeverTranslate("Glyph") result, not a settable property.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using NeverTranslateNS;

namespace WPFCommonControls.AttachedBehaviors;

public class EnumTemplateBehavior : Behavior<Control>
{
	public Enum BoundEnum
	{
		get => (Enum)this.GetValue(BoundEnumProperty);
		set => this.SetValue(BoundEnumProperty, value);
	}

	public static readonly DependencyProperty BoundEnumProperty = DependencyProperty.Register(
		"BoundEnum",
		typeof(Enum),
		typeof(EnumTemplateBehavior),
		new PropertyMetadata(null, OnBoundEnumChanged)
	);

	private static void OnBoundEnumChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		var behavior = (EnumTemplateBehavior)sender;
		behavior.OnBoundEnumChanged();
	}

	private void OnBoundEnumChanged()
	{
		SetTemplate();
	}

	protected override void OnAttached()
	{
		AssociatedObject.Loaded += AssociatedObjectLoaded;
		SetTemplate();
	}

	protected override void OnDetaching()
	{
		AssociatedObject.Loaded -= AssociatedObjectLoaded;
	}

	private void AssociatedObjectLoaded(object sender, RoutedEventArgs e)
	{
		SetTemplate();
	}

	private void SetTemplate()
	{
		// Before loading this returns, and AssociatedObjectLoaded retries.
		if ((this.AssociatedObject == null) || (this.BoundEnum == null) || !this.AssociatedObject.IsLoaded)
		{
			return;
		}

		// The key is the type's last dotted segment, then the value name, then the suffix. For
		// App.Mode.Edit this gives "ModeEdit" followed by the suffix.
		var enumName = this.BoundEnum.GetType().ToString().Split('.').Last();
		var value = BoundEnum.ToString();
		var fullName = $"{enumName}{value}{NeverTranslateClass.NeverTranslate("Glyph")}";
		ControlTemplate template = null;
		try
		{
			template = this.AssociatedObject.FindResource(fullName) as ControlTemplate;
		}
		catch (ResourceReferenceKeyNotFoundException)
		{
			// If no resource has that key, or it is not a ControlTemplate, the Template is not
			// changed.
			return;
		}

		if (template != null)
		{
			this.AssociatedObject.Template = template;
		}
	}
}
