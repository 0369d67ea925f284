/*
 * Selects all the text of a TextBox on a triple click. It listens in the tunnelling preview phase,
 * so it sees the press before the TextBox's own mouse handling. It never marks the event handled,
 * so normal caret placement and selection still run.
 */
namespace SnagitCommonDotNet.Behaviors
{
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interactivity;

    /// <summary>
    /// Selects all text in a textbox on a triple click.
    /// </summary>
    public class TripleClickSelectAllBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// Raises the System.Windows.Interactivity.Behavior`1.Attached event. This method is invoked whenever System.Windows.Interactivity.Behavior`1.AssociatedObject is successfully set to a new value and after the actions in the System.Windows.Interactivity.Behavior`1.Attached event handlers have been executed.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.PreviewMouseDown += AssociatedObject_PreviewMouseDown;
        }

        /// <summary>
        /// Raises the System.Windows.Interactivity.Behavior`1.Detaching event and actually
        ///             removes the attached behavior from the System.Windows.Interactivity.Behavior`1.AssociatedObject.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseDown -= AssociatedObject_PreviewMouseDown;
        }

        /// <summary>
        /// Selects all text in the text box if the user triple clicks in the text boxes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void AssociatedObject_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount counts rapid successive presses on the same spot. Only exactly three
            // selects all, so a fourth press in the same burst is left to the TextBox's normal
            // handling.
            if (e.ClickCount == 3)
                AssociatedObject?.SelectAll();
        }
    }
}
