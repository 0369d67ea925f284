using System;
using System.Runtime.InteropServices;

namespace ObsaDex.DPI
{
	public static class DPIPerMonitorAPI
	{
		[DllImport("user32.dll")]
		public static extern uint GetDpiForWindow(IntPtr hwnd);
	}
}
