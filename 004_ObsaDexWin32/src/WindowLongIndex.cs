namespace ObsaDex.Win32
{
	public enum WindowLongIndex
	{
		GWL_EXSTYLE = -20,
		GWL_STYLE = -16
	}
}
