namespace Identity.Product.UI
{
    using System.Runtime.CompilerServices;
    using System.Windows;

    public static class Constants
    {
        /// <summary>
        /// Limited to 7 letters, XXXXXXX
        /// </summary>
        public const string TrialExtensionText = "reset";

        /// <summary>
        /// Key length without dashes
        /// </summary>
        public const int KeyLengthCharacters = 25;

        /// <summary>
        /// Key length with dashes
        /// </summary>
        public const int FormattedKeyLengthCharacters = 29;
    }
}
