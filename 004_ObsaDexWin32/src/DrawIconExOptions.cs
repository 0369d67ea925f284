namespace ObsaDex.Win32
{
	public enum DrawIconExOptions : uint
	{
		DI_NORMAL = 0x0003
	}
}
