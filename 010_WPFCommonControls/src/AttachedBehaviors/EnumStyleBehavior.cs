/*
 * Swaps the element's Style for a resource whose key is built from the bound enum. The key joins
 * the enum type's short name, the value's name and StyleSuffix. A style is applied on attach, on
 * Loaded and on every BoundEnum change, but only while the element is loaded.
 */
using System;
using System.Linq;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using NeverTranslateNS;

namespace WPFCommonControls.AttachedBehaviors;

public class EnumStyleBehavior : Behavior<FrameworkElement>
{
	public EnumStyleBehavior()
	{
		this.StyleSuffix = NeverTranslateClass.NeverTranslate("Glyph");
	}

	public string StyleSuffix
	{
		get;
		set;
	}

	public Enum BoundEnum
	{
		get => (Enum)this.GetValue(BoundEnumProperty);
		set => this.SetValue(BoundEnumProperty, value);
	}

	public static readonly DependencyProperty BoundEnumProperty = DependencyProperty.Register(
		"BoundEnum",
		typeof(Enum),
		typeof(EnumStyleBehavior),
		new PropertyMetadata(null, OnBoundEnumChanged)
	);

	private static void OnBoundEnumChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		var behavior = (EnumStyleBehavior)sender;
		behavior.OnBoundEnumChanged();
	}

	private void OnBoundEnumChanged()
	{
		SetStyle();
	}

	protected override void OnAttached()
	{
		AssociatedObject.Loaded += AssociatedObjectLoaded;
		SetStyle();
	}

	protected override void OnDetaching()
	{
		AssociatedObject.Loaded -= AssociatedObjectLoaded;
	}

	private void AssociatedObjectLoaded(object sender, RoutedEventArgs e)
	{
		SetStyle();
	}

	private void SetStyle()
	{
		// Before the element loads this exits, and the Loaded handler applies the style later.
		if ((this.AssociatedObject == null) || (this.BoundEnum == null) || !this.AssociatedObject.IsLoaded)
		{
			return;
		}

		// Keeps the text after the last dot: for enum type App.Status with value Ready and suffix
		// X, the key is "StatusReadyX".
		var enumName = this.BoundEnum.GetType().ToString().Split('.').Last();
		var value = BoundEnum.ToString();
		var fullName = $"{enumName}{value}{this.StyleSuffix}";
		Style style = null;
		try
		{
			style = this.AssociatedObject.FindResource(fullName) as Style;
		}
		catch (ResourceReferenceKeyNotFoundException)
		{
			// A missing key leaves the current Style unchanged, as does a resource that is not a
			// Style.
			return;
		}

		if (style != null)
		{
			this.AssociatedObject.Style = style;
		}
	}
}
