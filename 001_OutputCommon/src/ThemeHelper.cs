/*
 * Treats any current theme other than the first available one as light; with no switcher or no
 * themes, it reports false.
 */
using WPFCommonControls.Themes;

namespace OutputCommon
{
	internal static class ThemeHelper
	{
		public static bool IsLightTheme => ApplicationThemeSwitcher.Instance?.AvailableThemes != null && ApplicationThemeSwitcher.Instance.AvailableThemes.Count > 0 && ApplicationThemeSwitcher.Instance.CurrentTheme != ApplicationThemeSwitcher.Instance.AvailableThemes[0];
	}
}
