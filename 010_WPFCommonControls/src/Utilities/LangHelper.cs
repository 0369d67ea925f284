/*
 * Maps a three-letter language code, compared in lowercase, to a culture and applies it to the
 * current thread for both UI text and formatting. Unrecognized codes fall back to en-US, and null
 * input throws at ToLower.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Markup;

namespace WPFCommonControls.Utilities
{
	public static class LangHelper
	{
		private static bool bLanguageOverridden;

		public static void SetUiCulture(string strLanguageCode)
		{
			switch(strLanguageCode.ToLower())
			{
				case ( "deu" ):
					{
						System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
						break;
					}
				case ( "fra" ):
					{
						System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
						break;
					}
				case ( "jpn" ):
					{
						System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
						break;
					}
				case ( "kor" ):
					{
						System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("ko-KR");
						break;
					}
				default:
					{
						System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
						break;
					}
			}
			// Copying the UI culture makes number and date formatting follow the same language;
			// for example "deu" gives German decimal commas.
			System.Threading.Thread.CurrentThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;

			// Overriding the Language default makes WPF elements format with this culture;
			// OverrideMetadata on one type succeeds only once per process, so it is applied
			// only on the first call.
			if (!bLanguageOverridden)
			{
				FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(System.Threading.Thread.CurrentThread.CurrentCulture.IetfLanguageTag)));
				bLanguageOverridden = true;
			}
		}
	}
}
