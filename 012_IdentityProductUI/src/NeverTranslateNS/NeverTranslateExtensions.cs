namespace NeverTranslateNS
{
	internal static class NeverTranslateExtensions
	{
		public static string NeverTranslate(this string s)
		{
			return NeverTranslateClass.NeverTranslate(s);
		}
	}
}
