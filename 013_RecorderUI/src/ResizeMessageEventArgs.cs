/*
 * Carries the width and height reported by a resize message.
 */
using System;

namespace RecorderUI
{
	public class ResizeMessageEventArgs : EventArgs
	{
		public int Width;

		public int Height;
	}
}
