/*
 * Wraps a RecordingWindow behind IRecordingWindow so the window can be replaced when its
 * transparency changes. The AllowsTransparency setter only marks a pending change. The next Show
 * or DataContext assignment then builds a replacement, moves owned windows and custom resources
 * across and closes the old window. Click-through works by toggling the WS_EX_TRANSPARENT extended
 * style, and a mouse-up on the window activates an owned HUD window when there is one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using ObsaDex.Win32;

namespace RecorderUI
{
	public class RecordingWindowWrapper : IRecordingWindow
	{
		private RecordingWindow _recordingWindow;
		private bool _allowsTransparency;
		private bool _pendingTransparencyUpdate;
		private ResourceDictionary _customResources;

		public event EventHandler Closed;

		public RecordingWindowWrapper()
		{
			// _allowsTransparency is still false at this point, so the first window is always
			// opaque, and any later transparency change is applied by recreating the window.
			_recordingWindow = new RecordingWindow { AllowsTransparency = _allowsTransparency };
			_recordingWindow.MouseUp += WindowMouseUp;
			_recordingWindow.Closed += OnWindowClosed;
		}

		public bool AllowsTransparency
		{
			get
			{
				return _allowsTransparency;
			}
			set
			{
				if( _allowsTransparency != value )
				{
					_allowsTransparency = value;
					// The running window is left as it is, because WPF rejects a change to
					// AllowsTransparency once the window has been shown, and the flag defers the
					// change to RecreateWindowIfNecessary.
					_pendingTransparencyUpdate = true;
				}
			}
		}

		private bool _clickThruIfTransparent = true;

		public bool ClickThruIfTransparent
		{
			get
			{
				return _clickThruIfTransparent;
			}
			set
			{
				if( value != _clickThruIfTransparent )
				{
					_clickThruIfTransparent = value;
					if( _recordingWindow != null && _recordingWindow.IsInitialized )
					{
						// Applied at once only when a window exists and is initialized; otherwise
						// WindowSourceInitialized applies it when a recreated window gets its
						// handle.
						SetWindowTransparencyStyle( _recordingWindow, _clickThruIfTransparent && AllowsTransparency );
					}
				}
			}
		}

		public ResourceDictionary CustomResources
		{
			get { return _customResources; }
			set
			{
				_customResources = value;
				if( _recordingWindow?.CustomResourceHolder != null )
				{
					_recordingWindow.CustomResourceHolder.Resources = value;
				}
			}
		}

		private bool RecreateWindowIfNecessary()
		{
			if( _pendingTransparencyUpdate )
			{
				_pendingTransparencyUpdate = false;
				var oldRecordingWindow = _recordingWindow;
				var newRecordingWindow = new RecordingWindow();
				newRecordingWindow.MouseUp += WindowMouseUp;
				newRecordingWindow.Closed += OnWindowClosed;
				newRecordingWindow.AllowsTransparency = _allowsTransparency;
				
				// Read before the old window closes. The DataContext setter uses the returned
				// value to show the replacement again, while Show ignores it because it shows the
				// window in any case.
				var wasVisible = oldRecordingWindow.Visibility == Visibility.Visible;
				
				if( newRecordingWindow.CustomResourceHolder != null )
				{
					newRecordingWindow.CustomResourceHolder.Resources = _customResources;
				}

				// In WPF, closing an owner also closes its owned windows, so the children are
				// detached first and reattached once the new window has loaded, which keeps them
				// open across the swap.
				var itemsToDuplicateOrReparent = new List<Window>(_recordingWindow.OwnedWindows.Cast<Window>() );
				itemsToDuplicateOrReparent.ForEach( child => child.Owner = null );

				newRecordingWindow.Loaded += (sender,args) =>
				{
					// reattach children to the new window
					itemsToDuplicateOrReparent.ForEach( c => c.Owner = newRecordingWindow );
					itemsToDuplicateOrReparent.Clear(); 
				};

				// The handlers are removed before closing so that the old window's Closed event
				// does not raise this wrapper's Closed event.
				oldRecordingWindow.MouseUp -= WindowMouseUp;
				oldRecordingWindow.Closed -= OnWindowClosed;
				oldRecordingWindow.Close();

				// Click-through needs a window handle, which exists only from SourceInitialized
				// onward, and the handler unsubscribes itself after its single run.
				newRecordingWindow.SourceInitialized += WindowSourceInitialized;

				_recordingWindow = newRecordingWindow;

				return wasVisible;

            }
            return false;
		}

		private void WindowSourceInitialized( object sender, EventArgs e )
		{
			var window = sender as Window;
			if( window == null )
			{
				return;
			}

			if( ClickThruIfTransparent && AllowsTransparency )
			{
				SetWindowTransparencyStyle( window, transparent: true );
			}

			window.SourceInitialized -= WindowSourceInitialized;
		}

		/// <summary>
		/// http://www.codeproject.com/Articles/16894/Create-Semi-Transparent-Window-Area-Inside-of-ARGB
		/// </summary>
		private void SetWindowTransparencyStyle( Window window, bool transparent )
		{
			var hwnd = new WindowInteropHelper( window ).Handle;
			var extendedStyle = User32.GetWindowLong( hwnd, WindowLongIndex.GWL_EXSTYLE );
			if( transparent )
			{
				User32.SetWindowLong( hwnd, WindowLongIndex.GWL_EXSTYLE, extendedStyle | (int) WindowStylesEx.WS_EX_TRANSPARENT );
			}
			else
			{
				User32.SetWindowLong( hwnd, WindowLongIndex.GWL_EXSTYLE, extendedStyle & ( ~(int) WindowStylesEx.WS_EX_TRANSPARENT ) );
			}
		}

		private void ActivateChildThatIsPreferablyHud()
		{
			var hudWindow = GetHighestLevelChildHudWindow( _recordingWindow );
			if( hudWindow != null )
			{
				hudWindow?.Activate();
			}
			else
			{
				_recordingWindow.OwnedWindows[0]?.Activate();
			}
		}

		/// <summary>
		/// Searches depth first: it returns the first HudWindow directly owned by parentWindow,
		/// otherwise searches each owned window's children in order, and returns null when no
		/// HudWindow exists at any depth.
		/// </summary>
		private Window GetHighestLevelChildHudWindow( Window parentWindow )
		{
			var hudWindows = parentWindow.OwnedWindows.OfType<HudWindow>();
			if( hudWindows != null && hudWindows.Count() > 0 )
			{
				// always returns the highest z-order HudWindow
				return hudWindows.First();
			}
			else if( parentWindow.OwnedWindows != null )
			{
				foreach( Window childWindow in parentWindow.OwnedWindows )
				{
					Window w = GetHighestLevelChildHudWindow( childWindow );
					if( w != null )
						return w;
				}
			}
			return null;
		}

		private void WindowMouseUp( object sender, System.Windows.Input.MouseButtonEventArgs mouseButtonEventArgs )
		{
			// Returning early when no window is owned guarantees that OwnedWindows[0] exists when
			// ActivateChildThatIsPreferablyHud falls back to it.
			if( _recordingWindow == null || _recordingWindow.OwnedWindows.Count < 1 )
			{
				return;
			}

			ActivateChildThatIsPreferablyHud();
		}

		public object DataContext
		{
			get { return _recordingWindow.DataContext; }
			set
			{
				// Recreation runs before the assignment so the context lands on the window that
				// stays. For example, a visible window whose transparency was switched on is
				// replaced, given the context and shown again.
				var visible = RecreateWindowIfNecessary();
				_recordingWindow.DataContext = value;
                if ( visible )
				{
					_recordingWindow.Show();
				}
            }
		}

		public Window GetWindow()
		{
			return _recordingWindow;
		}

		public void Close()
		{
			// The handler is attached only while Close runs. During that time an unhandled
			// Win32Exception whose stack trace contains dpi, in any letter case, is marked
			// handled, and every other exception is left alone.
			System.Windows.Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
			_recordingWindow.Close();
			System.Windows.Application.Current.DispatcherUnhandledException -= Current_DispatcherUnhandledException;
		}

		protected void Current_DispatcherUnhandledException( object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e )
		{
			if( ( e.Exception is Win32Exception ) && ( e.Exception.StackTrace.ToLower().Contains( "dpi" ) ) )
			{
				e.Handled = true;
			}
		}

		public void Show()
		{
			RecreateWindowIfNecessary(); // if we haven't shown the window to recreate it with the appropriate transparency
			_recordingWindow.Show();
		}

		private void OnWindowClosed( object sender, EventArgs args )
		{
			Closed?.Invoke( this, args );
		}
	}
}
