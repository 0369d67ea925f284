namespace ObsaDex.Win32
{
	public enum MonitorOptions : uint
	{
		MONITOR_DEFAULTTOPRIMARY = 0x00000001
	}
}
