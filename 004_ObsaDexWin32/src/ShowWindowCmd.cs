namespace ObsaDex.Win32
{
	public enum ShowWindowCmd
	{
		SW_RESTORE = 9
	}
}
