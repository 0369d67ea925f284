namespace SnagitCommonDotNet.Localization
{
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Retrieve the supported language in the snagit group.  These should be full list of languages.
    /// </summary>
    public interface ISupportedLanguageProvider
    {
        /// <summary>
        /// Gets the supported languages.
        /// </summary>
        /// <returns>
        /// CultureInfo of the supported languages.
        /// </returns>
        IEnumerable<CultureInfo> GetSupportedLanguages();

        /// <summary>
        /// Gets the two to three letter code mapping.
        /// </summary>
        /// <param name="twoLetterCode">The two letter code.</param>
        /// <returns>
        /// the 3 letter code mapping
        /// </returns>
        string GetTwoToThreeLetterCodeMapping(string twoLetterCode);
    }
}
