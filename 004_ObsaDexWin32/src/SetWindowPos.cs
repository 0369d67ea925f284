using System;

namespace ObsaDex.Win32
{
	public enum GetWindowCmd : uint
	{
		GW_OWNER = 4
	}

	[Flags]
	public enum SetWindowPosFlags : uint
	{
		SWP_NOSIZE = 0x0001,
		SWP_NOMOVE = 0x0002,
		SWP_NOACTIVATE = 0x0010
	}

	public static class SetWindowPosInsertAfter
	{
		public static readonly IntPtr TOPMOST = new IntPtr(-1);
	}
}
