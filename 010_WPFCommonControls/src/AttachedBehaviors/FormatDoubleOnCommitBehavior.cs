/*
 * Commits TextBox text as a number clamped to limits read from the MinMaxAttachedProperties
 * attached properties. PropertyChangeNotifier instances track changes to those limits and refresh
 * ValueMin and ValueMax. On commit, valid text is clamped, written back, pushed to the binding
 * source, and followed by the optional PostCommitCommand. Unparsable text is replaced by the bound
 * value.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonControls.AttachedBehaviors;

public class FormatDoubleOnCommitBehavior : CommitOnEnterOrLostFocusBehavior
{
	/// <summary>
	/// NaN means no lower bound, and likewise for ValueMax.
	/// </summary>
	public double ValueMin { get; private set; }

	private void OnValueMinChanged(object sender, EventArgs e)
	{
		this.ValueMin = MinMaxAttachedProperties.GetValueMin(this.AssociatedObject);

		// Recommit if the value is outside the new range
		CommitTextBoxText();
	}

	private PropertyChangeNotifier _valueMinNotifier;

	public double ValueMax { get; private set; }

	private void OnValueMaxChanged(object sender, EventArgs e)
	{
		this.ValueMax = MinMaxAttachedProperties.GetValueMax(this.AssociatedObject);

		// Recommit if the value is outside the new range
		CommitTextBoxText();
	}

	private PropertyChangeNotifier _valueMaxNotifier;

	protected override void OnAttached()
	{
		this.ValueMin = MinMaxAttachedProperties.GetValueMin(this.AssociatedObject);
		this.ValueMax = MinMaxAttachedProperties.GetValueMax(this.AssociatedObject);

		// The limits are read once here and then kept current by the notifiers.
		this._valueMinNotifier = new(
			this.AssociatedObject,
			MinMaxAttachedProperties.ValueMinProperty);
		this._valueMinNotifier.ValueChanged += this.OnValueMinChanged;

		this._valueMaxNotifier = new(
			this.AssociatedObject,
			MinMaxAttachedProperties.ValueMaxProperty);
		this._valueMaxNotifier.ValueChanged += this.OnValueMaxChanged;

		base.OnAttached();
	}

	protected override void OnDetaching()
	{
		if (this._valueMinNotifier is not null)
		{
			this._valueMinNotifier.ValueChanged -= this.OnValueMinChanged;
		}

		if (this._valueMaxNotifier is not null)
		{
			this._valueMaxNotifier.ValueChanged -= this.OnValueMaxChanged;
		}

		base.OnDetaching();
	}

	protected override void CommitTextBoxText(bool forceCommit = false)
	{
		if (this.AssociatedObject == null)
		{
			return;
		}

		// Unless forced or CommitIfNoChanges is set, text equal to the last commit is skipped.
		if (!CommitIfNoChanges && !forceCommit && this.LastUsedText == this.AssociatedObject.Text)
		{
			return;
		}

		var text = this.AssociatedObject.Text.Trim();

		// TryParse and ToString use the current culture.
		if (double.TryParse(text, out var value))
		{
			// Min is applied before Max, so Max wins when they conflict. With Min 5, Max 3 and
			// input 4, Max gives 5, then Min gives 3. With limits 0 and 10, " 12.5 " becomes "10".
			if (!double.IsNaN(this.ValueMin))
			{
				value = Math.Max(value, this.ValueMin);
			}
			
			if (!double.IsNaN(this.ValueMax))
			{
				value = Math.Min(value, this.ValueMax);
			}

			text = value.ToString();
			this.AssociatedObject.Text = text;
			this.AssociatedObject.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();

			if (this.PostCommitCommand is { } command && command.CanExecute(this.PostCommitCommandParameter))
			{
				command.Execute(this.PostCommitCommandParameter);
			}
		}
		else
		{
			// Unparsable text is reverted to the bound source value, and the command does not run.
			this.AssociatedObject.GetBindingExpression(TextBox.TextProperty)?.UpdateTarget();
		}

		// The text recorded here is what the next unchanged-text check compares against.
		this.LastUsedText = this.AssociatedObject.Text;
	}
}
