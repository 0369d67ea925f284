/*
 * Reports the installed and current UI cultures, and supplies the cultures offered plus a map from
 * two-letter to three-letter language codes. Caller-given codes are used when any are passed, and
 * six built-in codes are used otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SnagitCommonDotNet.Localization
{
    public class CultureRetriever : ICultureRetriever
    {
        /// <summary>
        /// Get the Culture Info on the users local machine settings.
        /// </summary>
        public CultureInfo GetLocalMachineCultureInfo()
        {
            // This reflects the operating system install, while CurrentUICulture below follows the
            // current thread.
            return CultureInfo.InstalledUICulture;
        }

        public CultureInfo GetCurrentAppUICulture()
        {
            return CultureInfo.CurrentUICulture;
        }
    }

    public class SupportedLanguageProvider : ISupportedLanguageProvider
    {        
        private static readonly string[] _defaultSupportedLanguageCodes = { "en-US", "de-DE", "es-ES", "fr-FR", "ja-JP", "pt-BR" };

        public readonly Dictionary<string, string> TwoLetterISOLanguageMapToSnagitThreeLetterCode = new Dictionary<string, string>
        {
            {"en", "ENU"},
            {"de", "DEU"},
            {"es", "ESN"},
            {"fr", "FRA"},
            {"ja", "JPN"},
            {"pt", "PTB"}
        };

        private string[] _supportedLanguageCodes;

        public SupportedLanguageProvider(string[] supportedLanguageCodes = null)
        {
            // A null array and an empty array both fall back to the defaults, and invalid codes
            // are kept until enumeration.
            _supportedLanguageCodes = supportedLanguageCodes != null && supportedLanguageCodes.Count() > 0 ? supportedLanguageCodes : _defaultSupportedLanguageCodes;
        }

        public IEnumerable<CultureInfo> GetSupportedLanguages()
        {
            // Select is deferred, so an unknown code throws CultureNotFoundException only when the
            // result is enumerated.
            return _supportedLanguageCodes.Select(CultureInfo.GetCultureInfo);
        }

        public string GetTwoToThreeLetterCodeMapping(string twoLetterCode)
        {
            // An unmapped code such as "it" yields an empty string, and a null code makes
            // ContainsKey throw.
            if (TwoLetterISOLanguageMapToSnagitThreeLetterCode.ContainsKey(twoLetterCode))
            {
                return TwoLetterISOLanguageMapToSnagitThreeLetterCode[twoLetterCode];
            }
            return String.Empty;
        }

        
    }
}
