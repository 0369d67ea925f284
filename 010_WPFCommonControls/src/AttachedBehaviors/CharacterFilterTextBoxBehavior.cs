/*
 * Filters typed characters in a TextBox. Each PreviewTextInput string is matched against
 * CharacterRegex, and a string that fails is rejected by marking the event handled. A rejection
 * can also flash an error border and beep. Space is blocked separately at the key-down stage. The
 * error flash is a one-second storyboard, built on attach, that fades
 * TemplateUtilities.ErrorOpacityProperty on the TextBox from 1 to 0.
 */
using System;
using System.Media;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.Utilities;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFCommonControls.AttachedBehaviors;

public class CharacterFilterTextBoxBehavior : Behavior<TextBox>
{

	private Storyboard _errorStoryboard;

	public static readonly DependencyProperty AnimateErrorBorderProperty = DependencyProperty.Register(
		nameof(AnimateErrorBorder),
		typeof(bool),
		typeof(CharacterFilterTextBoxBehavior),
		new PropertyMetadata(false)
	);

	public bool AnimateErrorBorder
	{
		get => (bool)GetValue(AnimateErrorBorderProperty);
		set => SetValue(AnimateErrorBorderProperty, value);
	}

	/// <summary>
	/// The default matches input that begins with a digit: "5" passes and "a" is rejected.
	/// </summary>
	public static readonly DependencyProperty CharacterRegexProperty = DependencyProperty.Register(
		nameof(CharacterRegex),
		typeof(string),
		typeof(CharacterFilterTextBoxBehavior),
		new PropertyMetadata(NeverTranslate(@"^[0-9]"))
	);

	public string CharacterRegex
	{
		get => (string)GetValue(CharacterRegexProperty);
		set => SetValue(CharacterRegexProperty, value);
	}

	public static readonly DependencyProperty BeepOnErrorProperty = DependencyProperty.Register(
		nameof(BeepOnError),
		typeof(bool),
		typeof(CharacterFilterTextBoxBehavior),
		new PropertyMetadata(false)
	);

	public bool BeepOnError
	{
		get => (bool)GetValue(BeepOnErrorProperty);
		set => SetValue(BeepOnErrorProperty, value);
	}

	protected override void OnAttached()
	{
		AssociatedObject.PreviewTextInput += AssociatedObjectOnPreviewTextInput;
		AssociatedObject.PreviewKeyDown += AssociatedObjectOnPreviewKeyDown;

		DoubleAnimation storyboardAnimation = new DoubleAnimation
		{
			From = 1,
			To = 0,
			Duration = new Duration(TimeSpan.FromSeconds(1))
		};

		_errorStoryboard = new Storyboard();

		_errorStoryboard.Children.Add(storyboardAnimation);
		Storyboard.SetTarget(storyboardAnimation, AssociatedObject);
		Storyboard.SetTargetProperty(storyboardAnimation, new PropertyPath(TemplateUtilities.ErrorOpacityProperty));
	}

	protected override void OnDetaching()
	{
		AssociatedObject.PreviewTextInput -= AssociatedObjectOnPreviewTextInput;
		AssociatedObject.PreviewKeyDown -= AssociatedObjectOnPreviewKeyDown;
	}

	private void AssociatedObjectOnPreviewKeyDown(object sender, KeyEventArgs args)
	{
		// Marking Space handled at the preview stage keeps the TextBox from acting on it, whatever
		// CharacterRegex allows.
		args.Handled = args.Key == Key.Space;
	}

	private void AssociatedObjectOnPreviewTextInput(object sender, TextCompositionEventArgs args)
	{
		// The carriage return from Enter passes through without being matched against the regex.
		if (args.Text == NeverTranslate("\r"))
		{
			return;
		}
		var match = Regex.Match(args.Text, CharacterRegex);
		if (!match.Success)
		{
			if (AnimateErrorBorder)
			{
				// Calling Stop before Begin restarts the fade from 1 when errors come in quick
				// succession.
				_errorStoryboard.Stop();
				_errorStoryboard.Begin();
			}
			if (BeepOnError)
			{
				SystemSounds.Beep.Play();
			}
			args.Handled = true;
		}
	}
}
