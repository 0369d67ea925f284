using System;

namespace RecorderUI.Behaviors
{
    /// <summary>
    /// The rounding of <see cref="MakeEvenTextBoxBehavior"/>, kept apart from the TextBox.
    /// </summary>
    public static class EvenNumberText
    {
        /// <summary>
        /// Drops the fraction of a numeric text and moves an odd whole number one away from zero.
        /// </summary>
        /// <returns>the even number's text, or null when the number is already even</returns>
        /// <exception cref="FormatException">the text is not a number</exception>
        public static string MakeEven(string text)
        {
            var intValue = (int)Convert.ToDouble(text);
            var evenValue = intValue + intValue % 2;
            if (evenValue == intValue)
            {
                return null;
            }

            return evenValue.ToString();
        }
    }
}
