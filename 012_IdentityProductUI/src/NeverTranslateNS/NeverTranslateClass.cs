using System;

namespace NeverTranslateNS
{
	/// <summary>
	/// A simple wrapper class to mark strings that should never be translated.
	/// </summary>
	internal static class NeverTranslateClass
	{
		/// <summary>
		/// Returns the string for NeverTranslate
        /// </summary>
        /// <param name="s">The string that should not be translated</param>
        /// <returns>The string</returns>
		public static string NeverTranslate(string s)
		{
			return s;
		}

        /// <summary>
        /// Returns the string for NeverTranslate
        /// </summary>
        /// <param name="s">The string that should not be translated</param>
        /// <returns>The string</returns>
		public static FormattableString NeverTranslateFmt(FormattableString s)
		{
			return s;
		}
	}
}
