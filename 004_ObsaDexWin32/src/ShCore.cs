using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Win32
{
	public static class ShCore
	{
		public enum MONITOR_DPI_TYPE
		{
			MDT_Effective_DPI = 0
		}

		[DllImport("shcore.dll")]
		public static extern int GetDpiForMonitor(IntPtr hmonitor, MONITOR_DPI_TYPE dpiType, ref uint dpiX, ref uint dpiY);
	}
}
