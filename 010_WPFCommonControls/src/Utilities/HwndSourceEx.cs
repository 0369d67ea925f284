/*
 * Extends HwndSource so the window renders in software while it is being moved or resized. A hook
 * added in every constructor watches the two position messages. One DispatcherTimer per instance
 * restarts on each change, so default rendering returns only after three seconds with no further
 * position change.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;

namespace WPFCommonControls.Utilities
{
	public class HwndSourceEx : HwndSource
	{
		/// <summary>
		/// Stopping this timer on a new move cancels a pending return to default rendering.
		/// </summary>
		private DispatcherTimer _timer;

		/// <summary>
		/// Every constructor calls this, since the hook and the timer exist only after it runs.
		/// </summary>
		private void InitHook()
		{
			// Make sure we hook into the "WindowProc call back"
			AddHook(WndProc);

			_timer = new DispatcherTimer();
			_timer.Tick += resetToHardware;
		}

		private void resetToHardware(object sender, EventArgs e)
		{
			_timer.Stop();

			HwndTarget hwndTarget = CompositionTarget;
			if (hwndTarget == null)
			{
				return;
			}

			// Default lets WPF use hardware rendering again where the system supports it.
			hwndTarget.RenderMode = RenderMode.Default;
		}

		private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam, ref Boolean handled)
		{
			if (msg == 0x0046/*WM_WINDOWPOSCHANGING*/)
			{
				if (CompositionTarget != null)
				{
					// Each changing message cancels the pending reset and switches to software
					// rendering.
					_timer.Stop();

					// turn off hardware acceleration during move/size so dropped intermediate frames do not cause incorrect positioning.
					CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
					handled = false;
				}
			}
			else if (msg == 0x0047/*WM_WINDOWPOSCHANGED*/)
			{
				// Example: a drag that keeps sending position changes for five seconds keeps
				// restarting the timer, so the reset happens three seconds after the drag ends.
				_timer.Interval = new TimeSpan(0, 0, 3);
				_timer.Start();
				handled = false;
			}

			return IntPtr.Zero;
		}

		public HwndSourceEx(int classStyle, int style, int exStyle, int x, int y,
			string name, IntPtr parent) :
			base(classStyle, style, exStyle, x, y, name, parent)
		{
			InitHook();
		}

		public HwndSourceEx(int classStyle, int style, int exStyle, int x, int y,
			int width, int height, string name, IntPtr parent, bool adjustSizingForNonClientArea) :
			base(classStyle, style, exStyle, x, y, width, height, name, parent, adjustSizingForNonClientArea)
		{
			InitHook();
		}

		public HwndSourceEx(int classStyle, int style, int exStyle, int x, int y,
			int width, int height, string name, IntPtr parent) :
			base(classStyle, style, exStyle, x, y, width, height, name, parent)
		{
			InitHook();
		}

		public HwndSourceEx(HwndSourceParameters parameters) :
			base(parameters)
		{
			InitHook();
		}
	}
}
