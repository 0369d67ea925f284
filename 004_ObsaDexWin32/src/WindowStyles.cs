namespace ObsaDex.Win32
{
	public enum WindowStyles : uint
	{
		WS_CHILDWINDOW = 0x40000000,
		WS_VISIBLE = 0x10000000,
		WS_CLIPCHILDREN = 0x02000000
	}
}
