/*
 * Lets a window maximise onto the work area of its monitor instead of the whole screen, and bounds
 * its resizing by its Min and Max size properties. Once the window has a native handle, a hook is
 * added to its message processing. Each WM_GETMINMAXINFO message has its MINMAXINFO read from
 * lParam and rewritten from the nearest monitor's geometry and the window's DPI scale. It is then
 * narrowed by 2 pixels on the edge that holds an auto-hidden taskbar on the same monitor, and
 * written back before default handling continues.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Microsoft.Xaml.Behaviors;
using NeverTranslateNS;

namespace WPFCommonControls.AttachedBehaviors;

public class TaskbarConsiderateWindowStyleNoneBehavior : Behavior<Window>
{
    private Window _attachedElement;

    [DllImport( "shell32", CallingConvention = CallingConvention.StdCall )]
    private static extern int SHAppBarMessage( int dwMessage, ref APPBARDATA pData );

    [DllImport( "user32", SetLastError = true )]
    private static extern IntPtr FindWindow( string lpClassName, string lpWindowName );

    [DllImport( "user32" )]
    private static extern bool GetMonitorInfo( IntPtr hMonitor, MONITORINFO lpmi );

    //The last parameter, dwFlags
    //--------------------------------
    //MONITOR_DEFAULTTONULL 		0x0
    //MONITOR_DEFAULTTOPRIMARY 		0x1
    //MONITOR_DEFAULTTONEAREST 		0x2
    private const int MONITOR_DEFAULTTONEAREST = 0x00000002;

    [DllImport( "user32" )]
    private static extern IntPtr MonitorFromWindow( IntPtr handle, int flags );

    [DllImport( "user32" )]
    private static extern int GetSystemMetrics( SysMetric nIndex );

    /// <summary>
    /// The hook needs the native window handle, which exists once SourceInitialized is raised.
    /// </summary>
    protected override void OnAttached()
    {
        _attachedElement = AssociatedObject;
        _attachedElement.SourceInitialized += _attachedElement_SourceInitialized;
    }

    private void _attachedElement_SourceInitialized( object sender, EventArgs e )
    {
        var helper = new WindowInteropHelper( _attachedElement );
        var source = HwndSource.FromHwnd( helper.Handle );

        if( source == null )
        {
            return;
        }

        source.AddHook( WindowProc );
    }

    // this hook is just what we need to capture the WM_GETMINMAXINFO
    // messages and change the app according. 
    private static IntPtr WindowProc( IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled )
    {
        // Only WM_GETMINMAXINFO is touched. handled stays false, so the message, with its
        // structure already rewritten in place, still reaches the default handling.
        if( msg == (int)eWindowsMessages.GETMINMAXINFO )
        {
            WmGetMinMaxInfo( hwnd, lParam );
            handled = false;
        }

        return (IntPtr)0;
    }

    private static void WmGetMinMaxInfo( IntPtr hwnd, IntPtr lParam )
    {
        // The hook is static, so the WPF window is looked up again from the handle; a handle whose
        // root visual is not a Window is left alone.
        var window = WindowFromHwnd( hwnd );

        if( window == null )
        {
            return;
        }

        // Window sizes are in device-independent units, while MINMAXINFO is in pixels. For
        // example, MinWidth 300 at 150% scaling gives an M11 of 1.5 and a minimum track width of
        // 450.
        GetDPI( window, out var dpiScaleX, out var dpiScaleY );

        var minWidth = window.MinWidth * dpiScaleX;
        var maxWidth = window.MaxWidth * dpiScaleX;
        var minHeight = window.MinHeight * dpiScaleY;
        var maxHeight = window.MaxHeight * dpiScaleY;

        //
        // This is what all the op is about. It gives you control over how large and where
        // your app window gets sizes by windows.
        //
        var mmi = (MINMAXINFO)Marshal.PtrToStructure( lParam, typeof( MINMAXINFO ) );
        var monitor = MonitorFromWindow( hwnd, MONITOR_DEFAULTTONEAREST );

        if( monitor != IntPtr.Zero )
        {
            var monitorInfo = new MONITORINFO();
            GetMonitorInfo( monitor, monitorInfo );
            var rcWorkArea = monitorInfo.rcWork;
            var rcMonitorArea = monitorInfo.rcMonitor;

            // The maximised position is relative to the monitor, so it is the work area's offset
            // within the monitor. For example, a monitor at 1920,0 sized 1920 by 1080 with a
            // 40-pixel taskbar along the top gives a position of 0,40 and a size of 1920 by 1040.
            mmi.ptMaxPosition.x = Math.Abs( rcWorkArea.left - rcMonitorArea.left );
            mmi.ptMaxPosition.y = Math.Abs( rcWorkArea.top - rcMonitorArea.top );
            mmi.ptMaxSize.x = Math.Abs( rcWorkArea.right - rcWorkArea.left );
            mmi.ptMaxSize.y = Math.Abs( rcWorkArea.bottom - rcWorkArea.top );

            // set max height/width to MaxWidth/Height
            mmi.ptMaxTrackSize.x = double.IsInfinity( maxWidth ) ? GetSystemMetrics( SysMetric.CXMAXTRACK ) : (int)maxWidth;
            // MaxWidth and MaxHeight default to infinity, which cannot become a pixel count, so
            // the system's maximum tracking size is used for either axis; finite values are
            // truncated to whole pixels.
            mmi.ptMaxTrackSize.y = double.IsInfinity( maxHeight ) ? GetSystemMetrics( SysMetric.CYMAXTRACK ) : (int)maxHeight;

            mmi.ptMinTrackSize.x = (int)minWidth;
            mmi.ptMinTrackSize.y = (int)minHeight;

            mmi = AdjustWorkingAreaForAutoHide( monitor, mmi );
        }

        // Changes to mmi only reach the message once they are copied back into the caller's
        // buffer.
        Marshal.StructureToPtr( mmi, lParam, true );
    }


    private static MINMAXINFO AdjustWorkingAreaForAutoHide( IntPtr monitorContainingApplication, MINMAXINFO mmi )
    {
        var trayWindowClassName = NeverTranslateClass.NeverTranslate("Shell_TrayWnd");

        // get the handle for the shell task bar
        var taskBarHWnd = FindWindow( trayWindowClassName, null );
        if( taskBarHWnd == IntPtr.Zero )
        {
            // no taskbar found! leave...
            return mmi;
        }

        // get the monitor of the shell task bar
        var monitorWithTaskBarHWnd = MonitorFromWindow( taskBarHWnd, MONITOR_DEFAULTTONEAREST );

        // if our monitor is not the same as the monitor with the taskbar, no further action required - leave...
        if( !monitorContainingApplication.Equals( monitorWithTaskBarHWnd ) )
        {
            // A taskbar on another monitor does not affect this window's maximised area, so the
            // structure is returned as it was.
            return mmi;
        }

        // get app bar for shell task bar
        var abd = new APPBARDATA
        {
            cbSize = Marshal.SizeOf( new APPBARDATA() ),
            hWnd = taskBarHWnd
        };

        // if we don't have an app bar - no further action required - leave...
        var appBarState = SHAppBarMessage( (int)AppBarMsg.ABM_GETSTATE, ref abd );

        // ABM_GETSTATE returns flags and only the auto-hide bit matters. For example, a state of 3
        // has it set and continues, while 2 (always on top alone) returns unchanged.
        if( ( appBarState & (int)AppBarState.ABS_AUTOHIDE ) != (int)AppBarState.ABS_AUTOHIDE )
        {
            return mmi;
        }

        // get edge location of app bar... 
        SHAppBarMessage( (int)AppBarMsg.ABM_GETTASKBARPOS, ref abd );
        var edge = GetEdge( abd.rc );

        // give our window a margin so we don't get auto hidden when we maximize
        switch( edge )
        {
            // On the left or top edge the maximised origin moves in by 2 pixels and the sizes
            // shrink by the same amount. For example, a maximised width of 1920 becomes 1918
            // starting at x 2, leaving a 2-pixel strip beside the hidden taskbar.
            case AppBarEdge.ABE_LEFT:
                mmi.ptMaxPosition.x += 2;
                mmi.ptMaxTrackSize.x -= 2;
                mmi.ptMaxSize.x -= 2;
                break;

            case AppBarEdge.ABE_TOP:
                mmi.ptMaxPosition.y += 2;
                mmi.ptMaxTrackSize.y -= 2;
                mmi.ptMaxSize.y -= 2;
                break;

            // On the right or bottom edge the origin stays put and only the sizes shrink, leaving
            // the strip at the far side.
            case AppBarEdge.ABE_RIGHT:
                mmi.ptMaxSize.x -= 2;
                mmi.ptMaxTrackSize.x -= 2;
                break;

            case AppBarEdge.ABE_BOTTOM:
                mmi.ptMaxSize.y -= 2;
                mmi.ptMaxTrackSize.y -= 2;
                break;

            default:
                return mmi;
        }

        return mmi;
    }

    private static AppBarEdge GetEdge( RECT rc )
    {
        var edge = AppBarEdge.ABE_NONE;

        // The edge is read from the rectangle's shape. When top equals left, a bar taller than
        // wide, such as 0,0,48,1080, is left, and a wider one, such as 0,0,1920,40, is top.
        // Otherwise a top greater than left, such as 0,1040,1920,1080, means bottom; anything
        // else, such as 1872,0,1920,1080, means right.
        if( rc.top == rc.left && rc.bottom > rc.right )
        {
            edge = AppBarEdge.ABE_LEFT;
        }
        else if( rc.top == rc.left && rc.bottom < rc.right )
        {
            edge = AppBarEdge.ABE_TOP;
        }
        else
        {
            edge = rc.top > rc.left ? AppBarEdge.ABE_BOTTOM : AppBarEdge.ABE_RIGHT;
        }

        return edge;
    }

    //
    //  friendly managed MINMAXINFO structures
    //
    [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Auto )]
    public class MONITORINFO
    {
        /// <summary>
        /// GetMonitorInfo needs cbSize to hold the structure's size, so it is filled in when the
        /// object is created.
        /// </summary>
        public int cbSize = Marshal.SizeOf( typeof( MONITORINFO ) );
        public RECT rcMonitor;
        public RECT rcWork;
        public int dwFlags;
    }

    //
    // Point structure
    //
    public struct POINT
    {
        public POINT( int x, int y )
        {
            this.x = x;
            this.y = y;
        }

        public int x;
        public int y;
    }

    //
    // App bar data
    //
    public struct APPBARDATA
    {
        //when using the appbar functions, you have to get
        //* one of these and initialize it

        public int cbSize;
        public IntPtr hWnd;
        public int uCallbackMessage;
        public int uEdge;
        public RECT rc;
        public bool lParam;
    }

    //
    // enumerations
    //
    private enum AppBarEdge
    {
        // ReSharper disable InconsistentNaming
        ABE_LEFT,
        ABE_TOP,
        ABE_RIGHT,
        ABE_BOTTOM,
        ABE_NONE
        // ReSharper restore InconsistentNaming
    }

    /// <summary>
    /// Members are numbered implicitly from zero, so their order fixes the codes sent to
    /// SHAppBarMessage: ABM_GETSTATE is 4 and ABM_GETTASKBARPOS is 5.
    /// </summary>
    private enum AppBarMsg
    {
        // ReSharper disable InconsistentNaming
        ABM_NEW,
        ABM_REMOVE,
        ABM_QUERYPOS,
        ABM_SETPOS,
        ABM_GETSTATE,
        ABM_GETTASKBARPOS,
        ABM_ACTIVATE,
        ABM_GETAUTOHIDEBAR,
        ABM_SETAUTOHIDEBAR,
        ABM_WINDOWPOSCHANGED,
        ABM_SETSTATE
        // ReSharper restore InconsistentNaming
    }

    private enum AppBarState
    {
        // ReSharper disable InconsistentNaming
        ABS_AUTOHIDE = 0x1,
        ABS_ALWAYSONTOP = 0x2
        // ReSharper restore InconsistentNaming
    }

    //
    // MINMAXINFO structure
    //
    public struct MINMAXINFO
    {
        public POINT ptReserved;
        public POINT ptMaxSize;
        public POINT ptMaxPosition;
        public POINT ptMinTrackSize;
        public POINT ptMaxTrackSize;
    }

    //
    // rectangle structure
    //
    public struct RECT
    {
        public int left, top, right, bottom;
    }

    private static Window WindowFromHwnd( IntPtr hwnd )
    {
        var source = HwndSource.FromHwnd( hwnd );
        return source == null ? null : source.RootVisual as Window;
    }

    /// <summary>
    /// The diagonal of TransformToDevice holds the horizontal and vertical scale factors, which are
    /// 1.0 at 96 DPI.
    /// </summary>
    private static void GetDPI( Window window, out double Xdpi, out double Ydpi )
    {
        var m = PresentationSource.FromVisual( window ).CompositionTarget.TransformToDevice;
        Xdpi = m.M11;
        Ydpi = m.M22;
    }

    private enum SysMetric
    {
        CXMAXTRACK = 59,
        CYMAXTRACK = 60
    }
}
