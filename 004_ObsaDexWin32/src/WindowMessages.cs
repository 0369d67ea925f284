namespace ObsaDex.Win32
{
	public enum WindowMessages
	{
		WM_SIZE = 0x0005
	}
}
