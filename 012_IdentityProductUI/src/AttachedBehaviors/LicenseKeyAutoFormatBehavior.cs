/*
 * Reformats a license-key TextBox as the user edits it. TextChanged strips non-alphanumerics,
 * upper-cases the text, inserts a hyphen after every five characters and moves the caret over
 * inserted hyphens. PreviewKeyDown shifts the caret past a hyphen before Backspace or Delete acts,
 * so the key press removes a key character. The _updatingText flag stops the handler reacting to
 * its own Text assignment.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using Identity.Product.UI.Utils;
using NeverTranslateNS;

namespace Identity.Product.UI.AttachedBehaviors
{
    /// <summary>
    /// Per UXPM-607, the design indicates that as the user interacts with the field used 
    /// to input license keys, hyphens automatically get inserted after every 5 characters.
    /// 
    /// Example: 
    /// User enters: ad4FD57wQURfj4958g8dbfQ5665wer
    /// Display: AD4FD-57WQU-RFJ49-58G8D-BFQ56-65WER
    /// </summary>
    public class LicenseKeyAutoFormatBehavior : Behavior<TextBox>
    {
        private bool _updatingText;

        protected override void OnAttached()
        {
            AssociatedObject.TextChanged += AssociatedObject_TextChanged;
            AssociatedObject.PreviewKeyDown += AssociatedObject_PreviewKeyDown;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.TextChanged -= AssociatedObject_TextChanged;
            AssociatedObject.PreviewKeyDown -= AssociatedObject_PreviewKeyDown;
        }

        private void AssociatedObject_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_updatingText)
                return;
            
            // A removal longer than one character, such as deleting a selection, makes
            // GetNewCaretIndex step back over a hyphen rather than forward.
            var selectionRemoved = e.Changes.Any(textChange => textChange.RemovedLength > 1);
            ValueRestorer.CallAction(ref _updatingText, () =>
            {
                _updatingText = true;

                var rawKey = AssociatedObject.Text;
                var formattedKey = AutoFormatKey(rawKey);
                var newCaretIndex = GetNewCaretIndex(formattedKey, AssociatedObject.CaretIndex, selectionRemoved);

                // Don't format text if "RESET" is entered.
                if (rawKey.Replace("-".NeverTranslate(), string.Empty).ToLower(System.Globalization.CultureInfo.InvariantCulture) == "reset")
                    return;

                // Reached only when the text without hyphens is not "reset" in any letter case; in
                // that case the raw text and the caret stay as typed.
                AssociatedObject.Text = formattedKey;
                AssociatedObject.CaretIndex = newCaretIndex;
            });
        }

        private void AssociatedObject_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var noSelection = AssociatedObject.SelectionLength <= 0;

            // PreviewKeyDown occurs before TextChanged, so we can manipulate the text, and
            // the auto-formatting logic will take it into account.
            if (e.Key == Key.Back && noSelection)
            {
                var currentIndex = AssociatedObject.CaretIndex;
                // Without this the hyphen would be deleted and then re-inserted by formatting, so
                // the key press would appear to do nothing.
                if (currentIndex > 0 && AssociatedObject.Text[currentIndex - 1] == '-')
                    AssociatedObject.CaretIndex--; // back past the dash
            }
            else if (e.Key == Key.Delete)
            {
                var currentIndex = AssociatedObject.CaretIndex;
                if (currentIndex < AssociatedObject.Text.Length && AssociatedObject.Text[currentIndex] == '-')
                    AssociatedObject.CaretIndex++; // forward past the dash
            }
        }

        private string AutoFormatKey(string rawKey)
        {
            var rx = new Regex("[^a-zA-Z0-9]".NeverTranslate());
            var key = rx.Replace(rawKey, string.Empty).ToUpper();
            // For example, "ABCDEF" becomes "ABCDE-F", and exactly five characters give "ABCDE-"
            // with a trailing hyphen. Cutting to 29 keeps five groups and four hyphens, so at most
            // 25 characters survive.
            key = Regex.Replace(key, ".{5}".NeverTranslate(), "$0-".NeverTranslate());

            if (key.Length > 29)
                key = key.Substring(0, 29);

            return key;
        }

        /// <summary>
        /// Worked case: typing the sixth character gives caret 6 in "ABCDE-F". Index 6 is "F" and
        /// index 5 is a hyphen, so the caret moves to 7, after "F". A caret at or past the end is
        /// returned as is.
        /// </summary>
        private int GetNewCaretIndex(string formattedKey, int currentIndex, bool selectionRemoved)
        {
            if (currentIndex >= formattedKey.Length)
                return currentIndex;

            var newIndex = currentIndex;
            if (selectionRemoved && formattedKey[currentIndex] == '-')
                newIndex--;
            else if (formattedKey[currentIndex] == '-')
                newIndex++;
            else if (currentIndex > 0 && formattedKey[currentIndex - 1] == '-' && !selectionRemoved)
                newIndex++;

            newIndex = ClampUtil.Clamp(0, ref newIndex, formattedKey.Length);
            return newIndex;
        }
    }
}
