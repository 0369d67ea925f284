using System;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using System.Windows.Interop;
using ObsaDex.Win32;

namespace RecorderUI
{
	public class StreamPreviewHwndHost : System.Windows.Interop.HwndHost
	{
		//################################################
		//	Constants/fields
		//################################################
		//initial value for created HWND
		internal const int HOST_ID = 0x00000002;

		//use this to set initial render target size
		private readonly int _width, _height;

		//################################################
		//	Events
		//################################################
		public delegate void PostBuildWindowCoreHandler( object sender, EventArgs e );

		public event PostBuildWindowCoreHandler PostBuildWindowCoreEvent;

		public delegate void ResizeMessage( object sender, ResizeMessageEventArgs e );

		public event ResizeMessage OnHwndHostResize;

		//################################################
		//	Utility
		//################################################

		/// <summary>
		/// 'Workaround' to pass width/height to setup initial d3d surface/render target size.
		/// 
		/// HwndHost has no associated window until after BuildWindowCore which
		/// occurs after rendering starts. There's no actual 'initialize' type
		/// event for an HwndHost
		/// </summary>
		/// <param name="width">Width of render target (and HWND) to create</param>
		/// <param name="height">Height of render target (and HWND) to create</param>
		public StreamPreviewHwndHost( int width, int height )
		{
			_width = width;
			_height = height;
		}

		public int GetInitializedWidth()
		{
			return _width;
		}

		public int GetInitializedHeight()
		{
			return _height;
		}

		public IntPtr PreviewHwnd
		{
			get;
			protected set;
		}

		//existing HWND we're going to parent our drawing surface into.
		private IntPtr _hWndParent = IntPtr.Zero;

		//################################################
		// HwndHost specific methods
		//################################################
		protected override System.Runtime.InteropServices.HandleRef BuildWindowCore( System.Runtime.InteropServices.HandleRef hwndParent )
		{
			//create a child of the existing HWND
			CreateMyself( hwndParent.Handle );

			//return our new child
			return new HandleRef( this, PreviewHwnd );
		}

		public void SetParentHandle( IntPtr handle )
		{
			CreateMyself( handle );
		}

		public void MovePreviewWindow( int nLeft, int nTop )
		{
			if( _hWndParent != System.IntPtr.Zero )
			{
				User32.MoveWindow( _hWndParent, nLeft, nTop, _width, _height, false );
			}
		}

		private void CreateMyself( IntPtr parentHwnd )
		{
			//only once
			if( this.PreviewHwnd == System.IntPtr.Zero )
			{
				_hWndParent = parentHwnd;

				// The WS_CHILD type window must have a parent window of an 'real' type (preferrably with WS_CLIPCHILDREN or else only parts will be visible).
				uint dwFlags = (uint) ( WindowStyles.WS_CHILDWINDOW | WindowStyles.WS_CLIPCHILDREN | WindowStyles.WS_VISIBLE );
				uint dwFlagsEx = (uint) ( WindowStylesEx.WS_EX_TOOLWINDOW );

				PreviewHwnd = User32.CreateWindowEx( dwFlagsEx, "Static", "", dwFlags, 0, 0, _width, _height, parentHwnd, (IntPtr) StreamPreviewHwndHost.HOST_ID, IntPtr.Zero, 0 );

				PostBuildWindowCoreEvent?.Invoke( this, null );
			}
		}


		//custom WndProc so we can react to window messages
		protected override IntPtr WndProc( IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled )
		{
			//WM_SIZE
			if( msg == (int) WindowMessages.WM_SIZE )
			{
				var evt = OnHwndHostResize;

				LParamWords words = new LParamWords() { Number = (int) lParam };
				ResizeMessageEventArgs eArgs = new ResizeMessageEventArgs { Width = words.Low, Height = words.High };
				evt?.Invoke( this, eArgs );
			}

			handled = false;
			return IntPtr.Zero;
		}

		/// <summary>
		/// A structure to define an int where both the high and low are independently accessible.
		/// </summary>
		[StructLayout( LayoutKind.Explicit )] private struct LParamWords
		{
			[FieldOffset( 0 )] public int Number;
			[FieldOffset( 0 )] public short Low;
			[FieldOffset( 2 )] public short High;
		}

		//called automatically when you dispose the control
		protected override void DestroyWindowCore( System.Runtime.InteropServices.HandleRef hwnd )
		{
			User32.DestroyWindow( hwnd.Handle );
		}
	}
}
