using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using Point = System.Drawing.Point;

namespace ObsaDex.Win32
{
	public class TaskbarFinder
	{
		public void Refresh()
		{
			_taskbars.Clear();
			User32.EnumWindows(EnumWindowProc, IntPtr.Zero);
		}

		private readonly Dictionary<int, TaskbarSide> _taskbars = new Dictionary<int, TaskbarSide>();

		private bool Eq(double d1, double d2)
		{
			// double.Epsilon is the smallest positive double, so this is effectively exact
			// equality.
			return System.Math.Abs(d1 - d2) < double.Epsilon;
		}

		private bool EnumWindowProc(IntPtr hWnd, IntPtr lParam)
		{
			var className = new StringBuilder(250);
			User32.GetClassName(hWnd, className, className.Capacity);
			var classNameString = className.ToString();
			// The primary taskbar window has the class Shell_TrayWnd; the taskbars on other
			// monitors use Shell_SecondaryTrayWnd.
			if (classNameString == "Shell_TrayWnd" || classNameString == "Shell_SecondaryTrayWnd")
			{
				ObsaDex.Win32.RECT rect;
				User32.GetWindowRect(hWnd, out rect);
				// The screen is chosen by the taskbar's top-left corner, in physical pixels.
				var taskbarScreen = Screen.FromPoint(new Point(rect.Left, rect.Top));
				var screenIndex = (int)ScreenHelper.GetScreenIndexFromScreen(taskbarScreen);
				var windowRect = new Rect(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
				TaskbarSide side = TaskbarSide.None; // despite the constructor, C# Rect sucks at intersects and contains
				// A full-height bar is a vertical taskbar: it is on the left if it covers the
				// screen's top-left corner, otherwise on the right if it covers the bottom-right
				// corner.
				if (Eq(windowRect.Height, taskbarScreen.Bounds.Height))
				{
					if (windowRect.Contains(taskbarScreen.Bounds.Left, taskbarScreen.Bounds.Top))
					{
						side = TaskbarSide.Left;
					}
					else if (windowRect.Contains(taskbarScreen.Bounds.Right, taskbarScreen.Bounds.Bottom))
					{
						side = TaskbarSide.Right;
					}
				}
				else if (Eq(windowRect.Width, taskbarScreen.Bounds.Width))
				{
					if (windowRect.Contains(taskbarScreen.Bounds.Left, taskbarScreen.Bounds.Top))
					{
						side = TaskbarSide.Top;
					}
					else if (windowRect.Contains(taskbarScreen.Bounds.Right, taskbarScreen.Bounds.Bottom))
					{
						side = TaskbarSide.Bottom;
					}
				}
				try
				{
					// Add throws on a duplicate key, so the first taskbar enumerated for a screen
					// is kept.
					_taskbars.Add(screenIndex, side);
				}
				catch (System.ArgumentException)
				{
					// the shell_secondarytraywnd takes priority
					// in creator we look for each monitor so we should never get cases
					// where we miss a taskbar because it's in multiple windows
				}
			}
			// Returning true continues enumeration over all top-level windows.
			return true;
		}

		public TaskbarSide GetSideForScreen(int screenIndex)
		{
			if (_taskbars.ContainsKey(screenIndex))
			{
				return _taskbars[screenIndex];
			}
			// Screens without a detected taskbar, or before Refresh is called, report None.
			return TaskbarSide.None;
		}
	}
}
