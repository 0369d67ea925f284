using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SnagitBA.Localization
{
    public class DefaultLanguageProvider : IDefaultLanguageProvider
    {
		readonly SnagitCommonDotNet.Localization.ISupportedLanguageProvider _supportedLanguageProvider;

	    static readonly CultureInfo _defaultCulture = CultureInfo.GetCultureInfo("en-US");

		public DefaultLanguageProvider(SnagitCommonDotNet.Localization.ISupportedLanguageProvider supportedLanguageProvider)
        {
			_supportedLanguageProvider = supportedLanguageProvider;
        }

		/// <summary>
		/// Attempts to get the current system language and return a valid language that match what was requested to return by the SLP.
		/// Otherwise will return en-US
		/// </summary>
		/// <param name="selectedThreeLetterLanguage">The three letter Windows language to try before resorting the the default language</param>
		/// <param name="cultureRetriever">An instance of a class that can return a CultureInfo</param>
	    public CultureInfo GetDefaultSupportedLocalCulture(string selectedThreeLetterLanguage, SnagitCommonDotNet.Localization.ICultureRetriever cultureRetriever)
	    {
		    // If no SLPs provided just return the default language
		    if (_supportedLanguageProvider == null)
		    {
			    return _defaultCulture;
		    }

			IEnumerable<CultureInfo> supportedLanguages = _supportedLanguageProvider.GetSupportedLanguages();

			try
		    {
			    var selectedCulture = ResolveFromThreeLetterWindowsLanguageName(selectedThreeLetterLanguage);

				// If the selected culture is one of the SLP provided languages return it
				if (selectedCulture != null && supportedLanguages.Any(x => x.Name == selectedCulture.Name))
			    {
				    return supportedLanguages.First(x => x.Equals(selectedCulture));
			    }
		    }
		    catch
		    {
			    // not a valid language let us try the current language
			    // if it fails just stick with the default
		    }

			if (cultureRetriever == null)
		    {
			    return _defaultCulture;
		    }

		    var systemCulture = cultureRetriever.GetCurrentAppUICulture();
		    var threeLetterCode = _supportedLanguageProvider.GetTwoToThreeLetterCodeMapping(systemCulture.TwoLetterISOLanguageName);

            return supportedLanguages.FirstOrDefault(sl => sl.ThreeLetterWindowsLanguageName.Equals(threeLetterCode)) ?? _defaultCulture;
        }

		/// <summary>
		/// Returns a CultureInfo based on the ThreeLetterWindowsLanguageName of the CultureInfo requested.
		/// </summary>
		/// <param name="threeLetterWindowsLanguageName">The ThreeLetterWindowsLanguageName of the CultureInfo that should be returned.</param>
		public CultureInfo ResolveFromThreeLetterWindowsLanguageName(string threeLetterWindowsLanguageName)
	    {
		    if(String.IsNullOrEmpty(threeLetterWindowsLanguageName)) throw new ArgumentException("threeLetterWindowsLanguageName should not be null or empty");

		    threeLetterWindowsLanguageName = threeLetterWindowsLanguageName.ToUpper();

		    return _supportedLanguageProvider.GetSupportedLanguages().FirstOrDefault(sl => sl.ThreeLetterWindowsLanguageName.Equals(threeLetterWindowsLanguageName));
	    }
	}
}
