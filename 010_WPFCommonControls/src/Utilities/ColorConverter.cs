/*
 * Parses a hex color while ignoring alpha: a missing "#" is added and anything past seven
 * characters is cut, so "FF8800CC" becomes "#FF8800".
 */
namespace WPFCommonControls.Utilities
{
	class ColorConverter
	{
		public static System.Windows.Media.Color NonAlphaHexStringToColor(string value)
		{
			if (value.Length > 0 && value[0] != '#')
			{
				value = "#" + value;
			}
			if (value.Length > 7)
			{
				value = value.Substring(0, 7);
			}

			return ((System.Windows.Media.ColorConverter.ConvertFromString(value) as System.Windows.Media.Color?) ?? new System.Windows.Media.Color());
		}
	}
}
