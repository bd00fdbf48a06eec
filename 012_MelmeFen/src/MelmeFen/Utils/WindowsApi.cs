using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Dwm;
using Windows.Win32.Graphics.Gdi;
using Windows.Win32.UI.HiDpi;
using Windows.Win32.UI.WindowsAndMessaging;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

namespace MelmeFen.Utils;

/// <summary>
/// All the Windows API calls we need, put in a re-usable space.
/// </summary>
/// <remarks>
/// We've aliased these on the using statements above to get around the conflicts in return types between the WPF and Windows versions of calls.
/// </remarks>
public static class WindowsApi
{
    public static int GetXFromLParam(long lParam)
    {
        // The cast to short sign-extends, so coordinates left of or above the primary monitor stay
        // negative. Example: lParam 0x0010FFF6 gives x = -10.
        return (int)(short)(lParam & 0xFFFF);
    }

    public static int GetYFromLParam(long lParam)
    {
        // Same sign extension for the high word; 0x0010FFF6 gives y = 16.
        return (int)(short)((lParam & 0xFFFF0000)>>16);
    }

    /// <summary>
    /// Get DPI based on the current screen object. We need these iterated across all screens, so
    /// they're available.
    /// </summary>
    /// <param name="screen"></param>
    /// <returns></returns>
    public static uint GetDpi(System.Windows.Forms.Screen screen)
    {
        // A point one pixel inside the screen's top-left corner picks its monitor;
        // DEFAULTTONEAREST never yields a null monitor.
        return DpiValueCrossOsVersion(PInvoke.MonitorFromPoint((Point) new POINTL{x = screen.Bounds.Left+1, y = screen.Bounds.Top+1}, MONITOR_FROM_FLAGS.MONITOR_DEFAULTTONEAREST),MONITOR_DPI_TYPE.MDT_EFFECTIVE_DPI);

    }
    #region DPI Gets
    /// <summary>
    /// Gets the DPI of the monitor, falling back to the system DPI when the per-monitor call is not available.
    /// </summary>
    /// <param name="mon"></param>
    /// <param name="dpiType"></param>
    /// <returns></returns>
    private static uint DpiValueCrossOsVersion(HMONITOR mon, MONITOR_DPI_TYPE dpiType)
    {
        try
        {
            uint dpiX, dpiY;
            PInvoke.GetDpiForMonitor(mon, dpiType, out dpiX, out dpiY);

            // Only the X value is returned; callers get a single DPI for both axes.
            return dpiX;
        }
        catch
        {
            // Reached when GetDpiForMonitor cannot be called; reads WPF's non-public static DpiX,
            // which is system-wide rather than per monitor.
            return (uint)(int)typeof(SystemParameters).GetProperty("DpiX", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        }
    }
    
    public static uint GetDpi(nint hwnd, MONITOR_DPI_TYPE dpiType)
    {
        var screen = System.Windows.Forms.Screen.FromHandle(hwnd);
        var point = (Point)new POINTL(screen.Bounds.Left + 1, screen.Bounds.Top + 1);
        POINTL zeroPoint = new POINTL();
        HMONITOR mon = PInvoke.MonitorFromPoint(point, MONITOR_FROM_FLAGS.MONITOR_DEFAULTTONEAREST);
        HMONITOR mon2 = PInvoke.MonitorFromPoint((Point)zeroPoint, MONITOR_FROM_FLAGS.MONITOR_DEFAULTTONEAREST);

        if (mon == mon2)
        {
            Console.WriteLine("On primary monitor");
        }
        return DpiValueCrossOsVersion(mon, dpiType);

    }

    public static uint GetDpiPrimary(MONITOR_DPI_TYPE dpiType)
    {
        var screen = System.Windows.Forms.Screen.PrimaryScreen;
        var mon = PInvoke.MonitorFromPoint((Point)new POINTL(screen.Bounds.Left + 1, screen.Bounds.Top + 1), MONITOR_FROM_FLAGS.MONITOR_DEFAULTTONEAREST);

        return DpiValueCrossOsVersion(mon, dpiType);
    }

    public static uint GetDpi(Window window, MONITOR_DPI_TYPE dpiType)
    {
        var hwnd = new WindowInteropHelper(window).Handle;
        return GetDpi(hwnd, dpiType);
    }

    #endregion
    

    public static void CenterWindowOnOwner(IntPtr windowHandle, IntPtr ownerHandle)
    {
        RECT ownerRect;
        if (!PInvoke.GetWindowRect(new HWND(ownerHandle), out ownerRect))
        {
            return;
        }

        RECT windowRect;
        PInvoke.GetWindowRect(new HWND(windowHandle), out windowRect);

        int ownerX = (ownerRect.left + ownerRect.right) / 2;
        int ownerY = (ownerRect.top + ownerRect.bottom) / 2;

        // Integer division halves each size. Example: owner spanning 100..500 has centre 300, and
        // a 200-wide window lands at x = 200.
        int windowX = ownerX - (windowRect.right - windowRect.left) / 2;
        int windowY = ownerY - (windowRect.bottom - windowRect.top) / 2;

        //We set the size to 0 here, because a WM_PAINT is already being sent with this call and we don't want to handle sizes here
        // -- the OwnerPositionChanged() callback will do that.
        PInvoke.SetWindowPos(new HWND(windowHandle), new HWND(IntPtr.Zero), windowX, windowY, 0, 0, SET_WINDOW_POS_FLAGS.SWP_NOACTIVATE | SET_WINDOW_POS_FLAGS.SWP_NOZORDER | SET_WINDOW_POS_FLAGS.SWP_NOSIZE);
    }

    /// <summary>
    /// Use the position information passed into this callback to position our window correctly.
    /// </summary>
    /// <param name="windowHandle"></param>
    /// <param name="lpRect"></param>
    public static void ResizeWindow(IntPtr windowHandle, RECT lpRect)
    {
        RECT currentRect;
        PInvoke.GetWindowRect(new HWND(windowHandle), out currentRect);
        // Skipping an unchanged rect avoids a SetWindowPos call and the messages it raises.
        if (currentRect.left == lpRect.left &&
            currentRect.top == lpRect.top &&
            currentRect.right == lpRect.right &&
            currentRect.bottom == lpRect.bottom)
        {
            //No change, don't update the position.
            return;
        }

        // RECT right and bottom are exclusive, so width is right minus left.
        PInvoke.SetWindowPos(new HWND(windowHandle), new HWND(IntPtr.Zero), lpRect.left, lpRect.top, lpRect.right - lpRect.left, lpRect.bottom - lpRect.top, SET_WINDOW_POS_FLAGS.SWP_NOZORDER | SET_WINDOW_POS_FLAGS.SWP_NOACTIVATE);
    }

    public static void ResizeWindowFromOwner(IntPtr windowHandle, IntPtr ownerHandle)
    {
        RECT ownerRect;
        if (!PInvoke.GetWindowRect(new HWND(ownerHandle), out ownerRect))
        {
            return;
        }

        ResizeWindow(windowHandle, ownerRect);
    }

    public static void MoveWindowFromOwner(IntPtr windowHandle, IntPtr ownerHandle)
    {
        RECT ownerRect;
        if (!PInvoke.GetWindowRect(new HWND(ownerHandle), out ownerRect))
        {
            return;
        }

        // Only the top-left corner follows the owner; size and z-order are kept.
        PInvoke.SetWindowPos(new HWND(windowHandle), new HWND(IntPtr.Zero), ownerRect.left, ownerRect.top, 0, 0, SET_WINDOW_POS_FLAGS.SWP_NOSIZE | SET_WINDOW_POS_FLAGS.SWP_NOZORDER | SET_WINDOW_POS_FLAGS.SWP_NOACTIVATE);
    }

    public static void MoveWindow(IntPtr windowHandle, int left, int top)
    {
        // Without SWP_NOZORDER the zero insert-after handle is HWND_TOP, so the window also moves
        // to the top of the z-order.
        PInvoke.SetWindowPos(new HWND(windowHandle), new HWND(IntPtr.Zero), left, top, 0, 0, SET_WINDOW_POS_FLAGS.SWP_NOSIZE | SET_WINDOW_POS_FLAGS.SWP_NOACTIVATE);
    }

    public static void SizeWindow(IntPtr windowHandle, int width, int height)
    {
        // SWP_NOMOVE makes the 0, 0 position ignored; this call also brings the window to the top
        // of the z-order.
        PInvoke.SetWindowPos(new HWND(windowHandle), new HWND(IntPtr.Zero), 0, 0, width, height, SET_WINDOW_POS_FLAGS.SWP_NOACTIVATE | SET_WINDOW_POS_FLAGS.SWP_NOMOVE);
    }

    public static IntPtr FindChildWindowByClassName(IntPtr hwndParent, string className, bool findVisibleOnly = true)
    {
        IntPtr res = IntPtr.Zero;

        // Enumeration covers all descendants, not only direct children; returning false stops it
        // at the first match.
        PInvoke.EnumChildWindows(new HWND(hwndParent), (hwndChild, lParam) =>
        {
            // qualified window was found
            if ((!findVisibleOnly || PInvoke.IsWindowVisible(hwndChild)) && PInvoke.GetClassName(hwndChild, 256) == className)
            {
                res = hwndChild;
                return false;
            }

            // enum next window
            return true;
        }, IntPtr.Zero);

        // Stays zero when no descendant matches.
        return res;
    }

    /// <summary>
    /// Checks older Windows versions fragile GetWindowRect function and if that fails
    /// uses the more modern of the two DwmGetWindowAttribute functions.
    ///
    /// So far not sure where this is the best way to get the window.  It does seem that
    /// getting the DPI correct is dependent on using a combination of these somehow.
    /// </summary>
    /// <param name="handle"></param>
    /// <returns></returns>
    public static unsafe Rectangle GetWindowRectangle(IntPtr handle)
    {
        Rectangle bounds = Rectangle.Empty;

        // When a window happens to rest on the edge of a screen 
        // bounds.Width gets a few units added. This appears to be another way
        // to get the bounds of window with a certain amount of success.
        if (Environment.OSVersion.Version.Major < 6)
        {
            RECT rect;
            PInvoke.GetWindowRect(new HWND(handle), out rect);
            bounds = rect;
        }
        else
        {
            int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(RECT));
            RECT rect = new RECT();
            // DWMWA_EXTENDED_FRAME_BOUNDS excludes the invisible resize borders that GetWindowRect
            // includes.
            var res = PInvoke.DwmGetWindowAttribute(new HWND(handle), DWMWINDOWATTRIBUTE.DWMWA_EXTENDED_FRAME_BOUNDS, &rect, (uint)size);
            bounds = rect;
            if (bounds.Width == 0)
            {
                PInvoke.GetWindowRect(new HWND(handle), out rect);
                bounds = rect;
            }
        }

        return bounds;
    }

    /// <summary>
    /// It does something similar to the getWindowRect but adjusted for DPI
    /// </summary>
    /// <param name="hwnd"></param>
    /// <param name="rect"></param>
    /// <returns></returns>
    public static unsafe bool GetVisibleWindowRect(HWND hwnd, out RECT rect)
    {
        // A maximized window's rect reaches past the monitor by the frame plus padded border on
        // each side, so both are trimmed to get the visible area.
        if (PInvoke.IsZoomed(hwnd))
        {
            if (!PInvoke.GetWindowRect(hwnd, out rect))
            {
                return false;
            }

            // adjust for DPI
            var hresult = PInvoke.GetDpiForMonitor(PInvoke.MonitorFromWindow(hwnd, MONITOR_FROM_FLAGS.MONITOR_DEFAULTTONEAREST), MONITOR_DPI_TYPE.MDT_EFFECTIVE_DPI, out var dpiX, out var dpiY);

            if (!hresult.Succeeded)
            {
                return false;
            }

            var borderThicknessX = PInvoke.GetSystemMetricsForDpi((int)SYSTEM_METRICS_INDEX.SM_CXFRAME, dpiX) +
                                   PInvoke.GetSystemMetricsForDpi((int)SYSTEM_METRICS_INDEX.SM_CXPADDEDBORDER, dpiX);
            var borderThicknessY = PInvoke.GetSystemMetricsForDpi((int)SYSTEM_METRICS_INDEX.SM_CYFRAME, dpiY) +
                                   PInvoke.GetSystemMetricsForDpi((int)SYSTEM_METRICS_INDEX.SM_CXPADDEDBORDER, dpiY);

            rect.left = rect.left + borderThicknessX;
            rect.top = rect.top + borderThicknessY;
            rect.right = rect.right - borderThicknessX;
            rect.bottom = rect.bottom - borderThicknessY;

            return true;
        }

        // Non-maximized windows take the DWM bounds; rect is assigned even when the call fails, so
        // callers must check the return value.
        RECT visibleRect = default;
        var result = PInvoke.DwmGetWindowAttribute(hwnd, DWMWINDOWATTRIBUTE.DWMWA_EXTENDED_FRAME_BOUNDS, &visibleRect, (uint)System.Runtime.InteropServices.Marshal.SizeOf<RECT>());
        rect = visibleRect;

        return result.Succeeded;
    }

    public static void AddExtendedWindowStyle(IntPtr hwnd, WINDOW_EX_STYLE style)
    {
        var style_32 = PInvoke.GetWindowLong(new HWND(hwnd), WINDOW_LONG_PTR_INDEX.GWL_EXSTYLE);
        // Reads then ORs, so existing extended styles are kept; calling twice with the same flag
        // changes nothing.
        PInvoke.SetWindowLong(new HWND(hwnd), WINDOW_LONG_PTR_INDEX.GWL_EXSTYLE, style_32 | (int)style);
    }

    public static void SetWindowExTransparent(IntPtr hwnd)
    {
        AddExtendedWindowStyle(hwnd, WINDOW_EX_STYLE.WS_EX_TRANSPARENT);
    }

    /// <summary>
    /// Make the hosting window activate. Just calling SetForegroundWindow fails
    /// because we are too late in the game. So attaching our thread to the active
    /// window thread (in a thread safe manner harhar) allows us to trick in our pOV.
    /// </summary>
    /// <remarks>
    /// We don't eveluate the bool return of this function because it doesn't return 
    /// TRUE in any of the cases it returns successfully, such as:
    /// https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-setforegroundwindow#return-value
    /// "If the window was brought to the foreground, the return value is nonzero."
    /// </remarks>
    /// <param name="hwnd"></param>
    public static void ActivateWindow(HWND hwnd)
    {
        var threadHWnd = PInvoke.GetWindowThreadProcessId(PInvoke.GetForegroundWindow(), out _);
        var pOwnWindow = PInvoke.GetWindowThreadProcessId(hwnd, out _);

        // Attaching a thread's input to itself fails, so the attach only happens across threads.
        if (threadHWnd != pOwnWindow)
        {
            // Sharing input state with the foreground thread lets SetForegroundWindow succeed
            // where the foreground lock would block it.
            PInvoke.AttachThreadInput(threadHWnd, pOwnWindow, true);
            PInvoke.SetForegroundWindow(hwnd);
            // Detach right away so the two threads' input queues don't stay coupled.
            PInvoke.AttachThreadInput(threadHWnd, pOwnWindow, false);
        }
        else
        {
            PInvoke.SetForegroundWindow(hwnd);
        }
    }

    /// <summary>
    /// Find the proper vertical scrollbar when it's an NUI scrollbar.  There seem to be two of these but only
    /// one is the one that works.  But we can test for its position relative to the other one we get from the
    /// FindWindowEx call.
    /// </summary>
    /// <param name="hwndParent"></param>
    /// <returns></returns>
    public static IntPtr FindVerticalScrollbar(IntPtr hwndParent)
    {
        IntPtr verticalScrollBar = IntPtr.Zero;
        HWND result = PInvoke.FindWindowEx(new HWND(hwndParent), new HWND(IntPtr.Zero), "NUIScrollbar", null);
        HWND result2 = PInvoke.FindWindowEx(new HWND(hwndParent), result, "NUIScrollbar", null);

        //Not possible to find horizontal scrollbar -- something is wrong.  Get outta here.
        if (result2 == IntPtr.Zero)
        {
            // With zero or one bar found, the first result is returned as is, which may be zero.
            return result;
        }

        RECT rect1;
        bool gotRect1 = PInvoke.GetWindowRect(result, out rect1);

        RECT rect2;
        bool gotRect2 = PInvoke.GetWindowRect(result2, out rect2);

        if (gotRect1 && gotRect2)
        {
            // The upper of the two bars is taken as the vertical one.
            verticalScrollBar = rect1.top < rect2.top ? result : result2;
        }

        return verticalScrollBar;
    }

    /// <summary>
    /// Find the proper horizontal scrollbar when it's an NUI scrollbar.  There seem to be two of these but only
    /// one is the one that works.  But we can test for its position relative to the other one we get from the
    /// FindWindowEx call.
    /// </summary>
    /// <param name="hwndParent"></param>
    /// <returns></returns>
    public static IntPtr FindHorizontalScrollbar(IntPtr hwndParent)
    {
        IntPtr horizontalScrollBar = IntPtr.Zero;
        HWND result = PInvoke.FindWindowEx(new HWND(hwndParent), new HWND(IntPtr.Zero), "NUIScrollbar", null);
        HWND result2 = PInvoke.FindWindowEx(new HWND(hwndParent), result, "NUIScrollbar", null);

        //Not possible to find horizontal scrollbar -- something is wrong.  Get outta here.
        if (result2 == IntPtr.Zero)
        {
            return IntPtr.Zero;
        }

        RECT rect1;
        bool gotRect1 = PInvoke.GetWindowRect(result, out rect1);

        RECT rect2;
        bool gotRect2 = PInvoke.GetWindowRect(result2, out rect2);

        if (gotRect1 && gotRect2)
        {
            // The lower of the two bars is taken as the horizontal one; if either rect fails, zero
            // is returned.
            horizontalScrollBar = rect1.top > rect2.top ? result : result2;
        }

        return horizontalScrollBar;
    }
    
    #region Get DPI Ratios
    public static decimal GetDpiRatio(Window window)
    {
        var dpi = GetDpi(window, MONITOR_DPI_TYPE.MDT_EFFECTIVE_DPI);
        
        var ratio = decimal.One;
        // DPI at or below 96 is clamped to a ratio of 1. Example: 144 DPI gives 1.5, 120 gives
        // 1.25.
        if (dpi > 96)
        {
            ratio = (decimal) dpi / 96;
        }

        return ratio;
    }

    public static decimal GetDpiRatio(IntPtr hwnd)
    {
        var dpi = GetDpi(hwnd, MONITOR_DPI_TYPE.MDT_EFFECTIVE_DPI);

        var ratio = decimal.One;
        if (dpi > 96)
        {
            ratio = (decimal) dpi / 96;
        }

        return ratio;
    }

    public static decimal GetDpiRatioRaw(IntPtr hwnd)
    {
        // Raw DPI is the monitor's physical density, not the user's scaling setting.
        var dpi = GetDpi(hwnd, MONITOR_DPI_TYPE.MDT_RAW_DPI);

        var ratio = decimal.One;
        if (dpi > 96)
        {
            ratio = (decimal) dpi / 96;
        }

        return ratio;
    }
    
    public static decimal GetDpiRatioPrimary()
    {
        var dpi = GetDpiPrimary(MONITOR_DPI_TYPE.MDT_EFFECTIVE_DPI);

        var ratio = decimal.One;
        if (dpi > 96)
        {
            ratio = (decimal) dpi / 96;
        }

        return ratio;
    }
    #endregion
    
    /// <summary>
    /// Determine if a window has activated the Window.
    /// </summary>
    /// <param name="handle"></param>
    /// <returns></returns>
    public static bool IsActiveWindow(IntPtr handle)
    {
        // Compares with the foreground window, so only a top-level handle can match.
        return PInvoke.GetForegroundWindow() == handle;
    }

    /// <summary>
    /// Calls to this method are removed from non-DEBUG builds.
    /// </summary>
    [Conditional("DEBUG")]
    private static void DebugVerifyAccess()
    {
        TaskRunner.Instance.VerifyAccess();
    }

    #region Scaling factors
    
    /// <summary>
    /// Determine the magnification factor of the screen.
    ///     Value is 1 when the display is not scaled.
    /// </summary>
    /// <returns></returns>
    public static PointF GetScalingFactorF()
    {
        // A zero handle gives a DC for the whole screen.
        using var currGraphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero);

        var hdc = (HDC)currGraphics.GetHdc();

        var logicalHeight = PInvoke.GetDeviceCaps(hdc, GET_DEVICE_CAPS_INDEX.VERTRES);

        // Physical height divided by logical height. Example: 2160 / 1440 = 1.5.
        var scaling = (float)PInvoke.GetDeviceCaps(hdc, GET_DEVICE_CAPS_INDEX.DESKTOPVERTRES) / logicalHeight; 

        var logicalWidth = PInvoke.GetDeviceCaps(hdc, GET_DEVICE_CAPS_INDEX.HORZRES);

        var result = new PointF((float)PInvoke.GetDeviceCaps(hdc, GET_DEVICE_CAPS_INDEX.DESKTOPHORZRES) / logicalWidth, scaling);
        // ReleaseHdc must come before the Graphics is disposed, since GetHdc locks it.
        currGraphics.ReleaseHdc();
        return result;
    }

    /// <summary>
    /// The caller owns g; it is released here but not disposed.
    /// </summary>
    public static PointF GetScalingFactorF(Graphics g)
    {

        var hdc = (HDC)g.GetHdc();

        var logicalHeight = PInvoke.GetDeviceCaps(hdc, GET_DEVICE_CAPS_INDEX.VERTRES);

        var scaling = (float)PInvoke.GetDeviceCaps(hdc, GET_DEVICE_CAPS_INDEX.DESKTOPVERTRES) / logicalHeight; 

        var logicalWidth = PInvoke.GetDeviceCaps(hdc, GET_DEVICE_CAPS_INDEX.HORZRES);

        var result = new PointF((float)PInvoke.GetDeviceCaps(hdc, GET_DEVICE_CAPS_INDEX.DESKTOPHORZRES) / logicalWidth, scaling);
        g.ReleaseHdc();
        return result;
    }

    /// <summary>
    /// Determine the magnification factor of a window.
    ///     Value is 1 when the display is not scaled.
    /// </summary>
    /// <returns></returns>
    public static PointF GetScalingFactorF(IntPtr hwnd)
    {
        // The window's own DC, so the result follows the monitor it is on.
        using var currGraphics = System.Drawing.Graphics.FromHwnd(hwnd);

        var hdc = (HDC)currGraphics.GetHdc();

        var logicalHeight = PInvoke.GetDeviceCaps(hdc, GET_DEVICE_CAPS_INDEX.VERTRES);

        var scaling = (float)PInvoke.GetDeviceCaps(hdc, GET_DEVICE_CAPS_INDEX.DESKTOPVERTRES) / logicalHeight; 

        var logicalWidth = PInvoke.GetDeviceCaps(hdc, GET_DEVICE_CAPS_INDEX.HORZRES);

        var result = new PointF((float)PInvoke.GetDeviceCaps(hdc, GET_DEVICE_CAPS_INDEX.DESKTOPHORZRES) / logicalWidth, scaling);
        currGraphics.ReleaseHdc();
        return result;
    }

    #endregion
    
}
