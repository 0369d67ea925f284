namespace ObsaDex.Win32
{
	public enum WindowStylesEx : uint
	{
		WS_EX_TRANSPARENT = 0x00000020,
		WS_EX_TOOLWINDOW = 0x00000080
	}
}
