namespace SnagitBA.Localization
{
    using System.Globalization;
    using System.Linq;
    using System.Security;
    using SnagitCommonDotNet;
    using SnagitCommonDotNet.Localization;

    /// <summary>
    /// Interface used to define behavior of a class that is meant to provide default langauge configs.
    /// </summary>
    public interface IDefaultLanguageProvider
    {
        /// <summary>
        /// Gets the default supported local culture.  
        /// If there is no culture equal to selectedThreeLetterLanguage or that there is no supported culture for the os
        /// it will go through the following PreferredCultures (in Order) until one is supported"
        /// EN-US, En-GB, fr-FR, de-DE, es-ES, ja-JP, ko-KR, zh-TW, zh-CN
        /// </summary>
        /// <param name="selectedThreeLetterLanguage">The selected three letter language.</param>
        /// <param name="cultureRetriever">The culture retriever.</param>
        /// <returns></returns>
        CultureInfo GetDefaultSupportedLocalCulture(string selectedThreeLetterLanguage, ICultureRetriever cultureRetriever);

        /// <summary>
        /// Resolves the <see cref="CultureInfo"/> from three letter windows language.
        /// </summary>
        /// <param name="threeLetterWindowsLanguageName">Three letter Windows language name.</param>
        /// <returns> The <see cref="CultureInfo"/>  from three letter windows language.</returns>
        /// <exception cref="System.ArgumentNullException">threeLetterWindowsLanguageName is null</exception>
        CultureInfo ResolveFromThreeLetterWindowsLanguageName(string threeLetterWindowsLanguageName);
    }
}
