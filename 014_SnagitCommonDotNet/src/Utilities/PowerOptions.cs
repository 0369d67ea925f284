/*
 * Asks Windows to keep both the system and the display awake, and later withdraws that request.
 */
namespace SnagitCommonDotNet.Utilities
{
	internal class PowerOptions : IPowerOptions
	{
		public void PreventSleep()
		{
			NativeMethods.EXECUTION_STATE flag =
				NativeMethods.EXECUTION_STATE.ES_CONTINUOUS |
				NativeMethods.EXECUTION_STATE.ES_SYSTEM_REQUIRED |
				NativeMethods.EXECUTION_STATE.ES_DISPLAY_REQUIRED;
			NativeMethods.SetThreadExecutionState(flag);
		}

		public void AllowSleep()
		{
			// ES_CONTINUOUS on its own resets the thread's state, dropping the earlier system and
			// display requirements.
			NativeMethods.SetThreadExecutionState(NativeMethods.EXECUTION_STATE.ES_CONTINUOUS);
		}
	}
}
