/*
 * Keeps a bound numeric TextBox even. Each time its binding pushes text to the source, the text
 * goes through EvenNumberText.MakeEven and is written back. The source is then updated again and
 * the text selected. The handlers are added on attach and removed on detach or when the TextBox
 * unloads. A null result from MakeEven leaves everything unchanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interactivity;

namespace RecorderUI.Behaviors
{
    /// <summary>
    /// A behavior added to a TextBox whose text is numeric. This results in it only accepting or returning evenly-divisible numbers.
    /// </summary>
    public class MakeEvenTextBoxBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            if (AssociatedObject == null)
            {
                return;
            }

            AssociatedObject.Unloaded += Unloaded;
            // SourceUpdated is raised only for bindings that set NotifyOnSourceUpdated, so the
            // TextBox's binding needs that flag for this handler to run.
            AssociatedObject.AddHandler(Binding.SourceUpdatedEvent, new RoutedEventHandler(MakeContentsEven));
        }
        
        protected override void OnDetaching()
        {
            if (AssociatedObject == null)
            {
                return;
            }

            AssociatedObject.Unloaded -= Unloaded;
            // A new delegate to the same instance method compares equal, so this removes the
            // handler that OnAttached added.
            AssociatedObject.RemoveHandler(Binding.SourceUpdatedEvent, new RoutedEventHandler(MakeContentsEven));
        }

        private void Unloaded(object sender, RoutedEventArgs e)
        {
            OnDetaching();
        }

        private void MakeContentsEven(object sender, EventArgs args)
        {
            // If either exception is caught, the write-back, source update and selection are
            // skipped, so the text and the source stay as they were.
            try
            {
                var evenText = EvenNumberText.MakeEven(AssociatedObject.Text);
                if (evenText == null)
                {
                    return;
                }

                AssociatedObject.Text = evenText;
                // Setting Text alone may not reach the source under the binding's
                // UpdateSourceTrigger, so the source is updated explicitly. The null check covers
                // a TextBox with no binding.
                AssociatedObject.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
                AssociatedObject.SelectAll();
            }
            catch (FormatException)
            {
                //swallow exception - no numeric value was entered
            }
            catch (InvalidCastException)
            {

            }
        }
    }
}
