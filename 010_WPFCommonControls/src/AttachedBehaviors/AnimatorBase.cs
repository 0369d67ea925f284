/*
 * Animates the children of a panel-like element from their previous position to their new one
 * after layout moves them. Subclasses call AnimateVisual for a child. It reads the child's layout
 * offset relative to AttachedElement and compares it with the offset stored on the child in the
 * attached SavedLocation property. If they differ, it replaces the child's RenderTransform with a
 * TranslateTransform that slides from the old offset back to zero. SizeChanged and LayoutUpdated
 * on the attached element toggle PanelResizing, which lets moves caused by a resize be skipped.
 * Each call stores the new offset, so the first call for a child only records a position.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Xaml.Behaviors;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFCommonControls.AttachedBehaviors;

public abstract class AnimatorBase<T> : Behavior<T> where T : FrameworkElement
{
	#region Attached Properties

	public static readonly DependencyProperty ShouldAnimateXProperty =
		DependencyProperty.Register(nameof(ShouldAnimateX), typeof(bool), typeof(AnimatorBase<T>), new PropertyMetadata(true));

	public bool ShouldAnimateX
	{
		get => (bool)GetValue(ShouldAnimateXProperty);
		set => SetValue(ShouldAnimateXProperty, value);
	}

	public static readonly DependencyProperty ShouldAnimateYProperty =
		DependencyProperty.Register(nameof(ShouldAnimateY), typeof(bool), typeof(AnimatorBase<T>), new PropertyMetadata(true));

	public bool ShouldAnimateY
	{
		get => (bool)GetValue(ShouldAnimateYProperty);
		set => SetValue(ShouldAnimateYProperty, value);
	}

	public static readonly DependencyProperty ShouldAnimateOnPanelResizeProperty =
		DependencyProperty.Register(nameof(ShouldAnimateOnPanelResize), typeof(bool), typeof(AnimatorBase<T>), new PropertyMetadata(false));

	public bool ShouldAnimateOnPanelResize
	{
		get => (bool)GetValue(ShouldAnimateOnPanelResizeProperty);
		set => SetValue(ShouldAnimateOnPanelResizeProperty, value);
	}

	public static readonly DependencyProperty ShouldAnimateProperty =
		DependencyProperty.Register(nameof(ShouldAnimate), typeof(bool), typeof(AnimatorBase<T>), new PropertyMetadata(true));

	public bool ShouldAnimate
	{
		get => (bool)GetValue(ShouldAnimateProperty);
		set => SetValue(ShouldAnimateProperty, value);
	}

	public static readonly DependencyProperty IsHitTestVisibleDuringAnimationProperty =
		DependencyProperty.Register(nameof(IsHitTestVisibleDuringAnimation), typeof(bool), typeof(AnimatorBase<T>), new PropertyMetadata(true));

	public bool IsHitTestVisibleDuringAnimation
	{
		get => (bool)GetValue(IsHitTestVisibleDuringAnimationProperty);
		set => SetValue(IsHitTestVisibleDuringAnimationProperty, value);
	}

	/// <summary>
	/// Stored on each child as its layout offset from the last AnimateVisual call. A child with no
	/// local value has not been seen yet and is not animated.
	/// </summary>
	protected static readonly DependencyProperty SavedLocationProperty =
		DependencyProperty.RegisterAttached(NeverTranslate("SavedLocation"), typeof(Point), typeof(AnimatorBase<T>));

	/// <summary>
	/// Per-child opt-out. AnimateVisual reads only the local value, so just a false set directly on
	/// the child disables its animation; the metadata default of true never enters that check.
	/// </summary>
	public static readonly DependencyProperty ShouldAnimateObjectLocationProperty =
		DependencyProperty.RegisterAttached(NeverTranslate("ShouldAnimateObjectLocation"), typeof(bool), typeof(AnimatorBase<T>), new FrameworkPropertyMetadata(true));

	public static bool GetShouldAnimateObjectLocation(DependencyObject d)
	{
		return (bool)d.GetValue(ShouldAnimateObjectLocationProperty);
	}

	public static void SetShouldAnimateObjectLocation(DependencyObject d, bool value)
	{
		d.SetValue(ShouldAnimateObjectLocationProperty, value);
	}
	#endregion

	protected T AttachedElement;
	/// <summary>
	/// True from a SizeChanged on the attached element until the next AttachedElementLayoutUpdated.
	/// While it is true, AnimateVisual skips animating unless ShouldAnimateOnPanelResize is set.
	/// </summary>
	protected bool PanelResizing;
	protected Duration _duration;
	private IEasingFunction _easingFunction;

	/// <summary>
	/// Write-only and in seconds: 0.5 becomes a 500 ms Duration, which both the slide and the
	/// hit-test animation use.
	/// </summary>
	public double Duration
	{
		set => _duration = (Duration)TimeSpan.FromSeconds(value);
	}

	public IEasingFunction EasingFunction
	{
		set => _easingFunction = value;
	}

	protected AnimatorBase()
	{
		// Defaults are 0.3 s with an ease-out exponential curve, used until Duration or
		// EasingFunction is set.
		_duration = new Duration(TimeSpan.FromSeconds(.3));
		_easingFunction = new ExponentialEase { EasingMode = EasingMode.EaseOut, Exponent = 4 };
	}

	protected override void OnAttached()
	{
		AttachedElement = AssociatedObject;
		AttachedElement.LayoutUpdated += AttachedElementLayoutUpdated;
		AttachedElement.SizeChanged += AttachedElementSizeChanged;
	}

	protected override void OnDetaching()
	{
		base.OnDetaching();
		AttachedElement.LayoutUpdated -= AttachedElementLayoutUpdated;
		AttachedElement.SizeChanged -= AttachedElementSizeChanged;
	}

	private void AttachedElementSizeChanged(object sender, SizeChangedEventArgs e)
	{
		PanelResizing = true;
	}

	/// <summary>
	/// An override that calls AnimateVisual before calling this base still sees PanelResizing from
	/// a preceding SizeChanged.
	/// </summary>
	protected virtual void AttachedElementLayoutUpdated(object sender, EventArgs e)
	{
		PanelResizing = false;
	}

	protected void AnimateVisual(UIElement element)
	{
		// Gives the child's origin in AttachedElement coordinates. TryTransform reports false
		// instead of throwing when the chain cannot be transformed.
		var ok = element.TransformToAncestor(AttachedElement).TryTransform(new Point(0, 0), out var point);
		if (!ok)
		{
			// Can happen during weird tab animations, animation will get requeued on later message.
			return;
		}

		// Animation is suppressed only while a resize is in progress and resize animation is not
		// wanted.
		var panelResizing = PanelResizing && !ShouldAnimateOnPanelResize;

		if (ShouldAnimate && !panelResizing)
		{
			// Undo the child's current RenderTransform, so point is its layout slot and not where
			// a running slide currently draws it.
			if (element.RenderTransform != null && element.RenderTransform.Inverse != null)
			{
				ok = element.RenderTransform.Inverse.TryTransform(point, out point);
				if (!ok)
				{
					// Can happen during weird tab animations, animation will get requeued on later message.
					return;
				}
			}

			var oldValue = (Point)element.GetValue(SavedLocationProperty);
			var shouldAnimateObjectLocation = true;
			// A child with no stored offset is new to this behavior, so there is nothing to
			// animate from.
			if (element.ReadLocalValue(SavedLocationProperty) == DependencyProperty.UnsetValue)
			{
				shouldAnimateObjectLocation = false;
			}
			if (element.ReadLocalValue(ShouldAnimateObjectLocationProperty) != DependencyProperty.UnsetValue &&
				((bool)element.ReadLocalValue(ShouldAnimateObjectLocationProperty)) == false)
			{
				shouldAnimateObjectLocation = false;
			}

			if (shouldAnimateObjectLocation)
			{
				if (element.RenderTransform != null)
				{
					// Map the stored offset through the current transform so the slide starts
					// where the child is drawn now; this keeps an interrupted slide from jumping.
					ok = element.RenderTransform.TryTransform(oldValue, out oldValue);
					if (!ok)
					{
						// Can happen during weird tab animations, animation will get requeued on later message.
						return;
					}
				}

				// Offsets within 0.001 on both axes count as unchanged, so no new transform is
				// created for sub-pixel differences.
				if (!AreReallyClose(oldValue, point))
				{
					// The slide starts at old minus new and eases to 0. Example: old (100, 0) and
					// new (40, 0) animate X from 60 to 0, so the child appears at 100 and settles
					// at 40.
					element.RenderTransform = new TranslateTransform();

					if (ShouldAnimateX)
					{
						element.RenderTransform.BeginAnimation(TranslateTransform.XProperty, MakeAnimation(oldValue.X - point.X));
					}
					if (ShouldAnimateY)
					{
						element.RenderTransform.BeginAnimation(TranslateTransform.YProperty, MakeAnimation(oldValue.Y - point.Y));
					}

					if (ShouldAnimateX || ShouldAnimateY)
					{
						if (!IsHitTestVisibleDuringAnimation)
						{
							// Hit testing switches off at time 0 and back on after the slide
							// duration, so the moving child ignores the mouse until it lands.
							BooleanAnimationUsingKeyFrames hitTestAnimation = new BooleanAnimationUsingKeyFrames();
							hitTestAnimation.KeyFrames.Add(new DiscreteBooleanKeyFrame(false, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))));
							hitTestAnimation.KeyFrames.Add(new DiscreteBooleanKeyFrame(true, KeyTime.FromTimeSpan(_duration.TimeSpan)));

							element.BeginAnimation(UIElement.IsHitTestVisibleProperty, hitTestAnimation);
						}
					}
				}
			}
		}
		// The offset is stored even when animation was skipped, so the next call compares against
		// the latest layout.
		element.SetValue(SavedLocationProperty, point);
	}
	protected static bool AreReallyClose(Point p1, Point p2)
	{
		return (Math.Abs(p1.X - p2.X) < .001 && Math.Abs(p1.Y - p2.Y) < .001);
	}
	protected DoubleAnimation MakeAnimation(double start)
	{
		return new DoubleAnimation
		{
			From = start,
			To = 0,
			Duration = _duration,
			EasingFunction = _easingFunction
		};
	}
}
