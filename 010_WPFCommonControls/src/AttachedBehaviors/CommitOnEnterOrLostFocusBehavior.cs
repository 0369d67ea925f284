/*
 * Commits a bound TextBox value when the user presses Enter or the box loses focus, then runs an
 * optional command. The got-focus handlers snapshot the text in LastUsedText. CommitTextBoxText
 * pushes the Text binding through BindingUpdater, executes PostCommitCommand if it can run, and
 * refreshes the snapshot. Losing focus can raise both LostKeyboardFocus and LostFocus. When
 * LostKeyboardFocus commits first, _keyboardFocusLossCommitted makes the LostFocus that follows
 * skip its commit.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors;

public class CommitOnEnterOrLostFocusBehavior : Behavior<TextBox>
{
	public static readonly DependencyProperty CommitIfNoChangesProperty = DependencyProperty.Register(
		nameof(CommitIfNoChanges),
		typeof(bool),
		typeof(CommitOnEnterOrLostFocusBehavior),
		new PropertyMetadata(true)
	);

	public bool CommitIfNoChanges
	{
		get => (bool)GetValue(CommitIfNoChangesProperty);
		set => SetValue(CommitIfNoChangesProperty, value);
	}

	public static readonly DependencyProperty NewFocusObjectProperty = DependencyProperty.Register(
		nameof(NewFocusObject),
		typeof(IInputElement),
		typeof(CommitOnEnterOrLostFocusBehavior),
		new PropertyMetadata(null)
	);

	public IInputElement NewFocusObject
	{
		get => (IInputElement)GetValue(NewFocusObjectProperty);
		set => SetValue(NewFocusObjectProperty, value);
	}

	public static readonly DependencyProperty PostCommitCommandProperty = DependencyProperty.Register(
		nameof(PostCommitCommand),
		typeof(ICommand),
		typeof(CommitOnEnterOrLostFocusBehavior),
		new PropertyMetadata(null)
	);

	public ICommand PostCommitCommand
	{
		get => (ICommand)GetValue(PostCommitCommandProperty);
		set => SetValue(PostCommitCommandProperty, value);
	}

	public static readonly DependencyProperty PostCommitCommandParameterProperty = DependencyProperty.Register(
		nameof(PostCommitCommandParameter),
		typeof(object),
		typeof(CommitOnEnterOrLostFocusBehavior),
		new PropertyMetadata(null)
	);

	public object PostCommitCommandParameter
	{
		get => GetValue(PostCommitCommandParameterProperty);
		set => SetValue(PostCommitCommandParameterProperty, value);
	}

	protected string LastUsedText { get; set; }

	/// <summary>
	/// Set after a keyboard-focus-loss commit and consumed by the next LostFocus. It is reset
	/// whenever focus returns, so a leftover value never suppresses a later commit.
	/// </summary>
	private bool _keyboardFocusLossCommitted;

	protected override void OnAttached()
	{
		AssociatedObject.GotFocus += OnAttachedTextBoxGotFocus;

		AssociatedObject.GotKeyboardFocus += OnAttachedTextBoxGotKeyboardFocus;
		AssociatedObject.KeyDown += OnAttachedTextBoxKeyDown;
		AssociatedObject.LostFocus += OnAttachedTextBoxLostFocus;
		AssociatedObject.LostKeyboardFocus += OnAttachedTextBoxLostKeyboardFocus;

		base.OnAttached();
	}

	protected override void OnDetaching()
	{
		AssociatedObject.GotFocus -= OnAttachedTextBoxGotFocus;
		AssociatedObject.GotKeyboardFocus -= OnAttachedTextBoxGotKeyboardFocus;
		AssociatedObject.KeyDown -= OnAttachedTextBoxKeyDown;
		AssociatedObject.LostFocus -= OnAttachedTextBoxLostFocus;
		AssociatedObject.LostKeyboardFocus -= OnAttachedTextBoxLostKeyboardFocus;
		base.OnDetaching();
	}

	protected virtual void OnAttachedTextBoxGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
	{
		_keyboardFocusLossCommitted = false;
		LastUsedText = AssociatedObject.Text;
	}
	protected virtual void OnAttachedTextBoxGotFocus(object sender, RoutedEventArgs e)
	{
		_keyboardFocusLossCommitted = false;
		LastUsedText = AssociatedObject.Text;
	}

	protected virtual void OnAttachedTextBoxKeyDown(object sender, KeyEventArgs e)
	{
		if (e.Key != Key.Enter)
		{
			return;
		}

		// Enter always commits, even when the text is unchanged and CommitIfNoChanges is false.
		CommitTextBoxText(true);

		if (NewFocusObject != null)
		{
			// After the commit, logical focus moves to NewFocusObject within the TextBox's focus
			// scope.
			FocusManager.SetFocusedElement(FocusManager.GetFocusScope(AssociatedObject), NewFocusObject);
		}
	}

	protected virtual void OnAttachedTextBoxLostFocus(object sender, RoutedEventArgs routedEventArgs)
	{
		if (_keyboardFocusLossCommitted)
		{
			_keyboardFocusLossCommitted = false;
			return;
		}

		// Reached only when no keyboard-focus commit came before this LostFocus.
		CommitTextBoxText();
	}

	protected virtual void OnAttachedTextBoxLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
	{
		CommitTextBoxText();
		_keyboardFocusLossCommitted = true;
	}

	protected virtual void CommitTextBoxText(bool forceCommit = false)
	{
		if (AssociatedObject == null)
		{
			return;
		}

		// With CommitIfNoChanges false, text unchanged since focus or the last commit is not
		// committed again.
		if (!CommitIfNoChanges && !forceCommit && LastUsedText == AssociatedObject.Text)
		{
			return;
		}

		BindingUpdater<TextBox>.Update(AssociatedObject, TextBox.TextProperty);

		// The command runs after the binding update, so it sees the committed source value, or the
		// reloaded text when validation had failed.
		if (PostCommitCommand != null && PostCommitCommand.CanExecute(PostCommitCommandParameter))
		{
			PostCommitCommand.Execute(PostCommitCommandParameter);
		}

		// The snapshot is refreshed so the next unforced commit compares against what was just
		// committed.
		LastUsedText = AssociatedObject.Text;
	}
}
