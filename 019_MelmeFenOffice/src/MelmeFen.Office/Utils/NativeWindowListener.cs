/*
 * Turns messages of a subclassed window into .NET events: left button down and up with
 * coordinates, focus gained or lost, scrolling, and position changes. It caches the vertical
 * scrollbar's page size and position, seeded at construction, and compares each SBM_SETSCROLLINFO
 * against them to choose between ControlScrolled and PositionChanged. Moves and resizes are found
 * by comparing GetWindowRect with the last rectangle seen. Every message then continues to the
 * base procedure.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using ManagedOffice;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;

namespace MelmeFen.Utils
{
    internal class NativeWindowListener : NativeWindowEx
    {
        private readonly HWND _windowHwnd;
        /// <summary>
        /// The last vertical scrollbar page size and position seen, used to tell real changes from
        /// repeated settings.
        /// </summary>
        private uint _lastPage;
        private int _lastPos;
        private RECT _previousRect;

        public event EventHandler<bool> ControlScrolled;
        public event EventHandler<PositionChangedEventArgs> PositionChanged;
        public event EventHandler KillFocus;
        public event EventHandler SetFocus;
        public event EventHandler<Point> MouseLeftButtonDown;
        public event EventHandler<Point> MouseLeftButtonUp;

        /// <summary>
        /// Every listener subclasses with the same fixed id, 100.
        /// </summary>
        public NativeWindowListener(nint windowHwnd) : base(100, windowHwnd)
        {
            _windowHwnd = (HWND)windowHwnd;
            SetFirstValues();
        }

        private void SetFirstValues()
        {
            if (_windowHwnd != IntPtr.Zero)
            {
                // cbSize must be filled in for GetScrollInfo. Each call asks for one field by its
                // mask, and that field is stored only if the call succeeds; otherwise it stays 0.
                SCROLLINFO sInfo = new SCROLLINFO { cbSize = (uint)Marshal.SizeOf(typeof(SCROLLINFO)), fMask = SCROLLINFO_MASK.SIF_PAGE };
                if (PInvoke.GetScrollInfo(_windowHwnd, SCROLLBAR_CONSTANTS.SB_VERT, ref sInfo))
                    _lastPage = sInfo.nPage;
                sInfo.fMask = SCROLLINFO_MASK.SIF_POS;
                if (PInvoke.GetScrollInfo(_windowHwnd, SCROLLBAR_CONSTANTS.SB_VERT, ref sInfo))
                    _lastPos = sInfo.nPos;
            }
        }

        protected override LRESULT SubClassProc(HWND hWnd, uint Msg, WPARAM wParam, LPARAM lParam, nuint uIdSubclass, nuint dwRefData)
        {
            try
            {
                return DoSubClassProc(hWnd, Msg, wParam, lParam, uIdSubclass, dwRefData);
            }
            catch (Exception e)
            {
                return default;
            }
        }


        protected LRESULT DoSubClassProc(HWND hWnd, uint Msg, WPARAM wParam, LPARAM lParam, nuint uIdSubclass, nuint dwRefData)
        {
            // A relative change under 3%. For example, a page going from 1000 to 1020 is 2% and
            // small, while 1000 to 1040 is 4%. A previous value of 0 never counts as small, which
            // also avoids dividing by zero.
            bool IsSmallChange(double previous, double current)
            {
                if (previous == 0)
                    return false;
                return Math.Abs((current - previous) / previous) < 0.03;
            }

            var retval = lParam;
            switch (Msg)
            {
                case PInvoke.WM_LBUTTONDOWN:
                    MouseLeftButtonDown?.Invoke(this, GetPointFromLParam(lParam));
                    break;
                case PInvoke.WM_LBUTTONUP:
                    MouseLeftButtonUp?.Invoke(this, GetPointFromLParam(lParam));
                    break;
                case PInvoke.SBM_SETSCROLLINFO:
                    bool isScrol = false;
                    bool isPositionChanged = false;
                    // For this message lParam points at the SCROLLINFO being applied, so it is
                    // read as that structure.
                    var m = (SCROLLINFO)Marshal.PtrToStructure(retval, typeof(SCROLLINFO));
                    var fMask = m.fMask;
                    // A new page size always counts as a position change. Outside Outlook it is
                    // also a scroll; in Outlook it is a scroll only if the change is 3% or more.
                    if ((fMask & SCROLLINFO_MASK.SIF_PAGE) == SCROLLINFO_MASK.SIF_PAGE && m.nPage != _lastPage)
                    {
                        isScrol = !OfficeVersion.IsOutlook || !IsSmallChange(_lastPage, m.nPage);
                        isPositionChanged = true;
                        _lastPage = m.nPage;
                    }
                    if ((fMask & SCROLLINFO_MASK.SIF_POS) == SCROLLINFO_MASK.SIF_POS)
                    {
                        // A new position is both a scroll and a position change. An unchanged
                        // position still counts as a scroll on Office versions older than 2013.
                        if (m.nPos != _lastPos)
                        {
                            isScrol = true;
                            isPositionChanged = true;
                            _lastPos = m.nPos;
                        }
                        else if (!OfficeVersion.Is2013OrNewer)
                            isScrol = true;
                    }
                    // ControlScrolled carries whether anything actually changed. PositionChanged
                    // is raised only for a change that did not count as a scroll, such as a small
                    // page-size change in Outlook.
                    if (isScrol)
                        ControlScrolled?.Invoke(this, isPositionChanged);
                    else if (isPositionChanged)
                        RaisePositionChanged();
                    break;
                case PInvoke.WM_KILLFOCUS:
                    // Focus events are raised with a null sender and null arguments.
                    KillFocus?.Invoke(null, null);
                    break;
                case PInvoke.WM_SETFOCUS:
                    SetFocus?.Invoke(null, null);
                    break;
                case PInvoke.WM_WINDOWPOSCHANGED:
                    // The rectangle is queried, and the cached one updated, only while
                    // PositionChanged has subscribers.
                    if (PositionChanged != null && HasPositionChanged())
                        RaisePositionChanged();
                    break;
            }
            return base.SubClassProc(hWnd, Msg, wParam, lParam, uIdSubclass, dwRefData);
        }

        /// <summary>
        /// Compares all four edges of the window's screen rectangle with the previous one and
        /// stores the new one. The first call compares against an empty rectangle, so it reports a
        /// change for almost any window. A failed query reports no change.
        /// </summary>
        private bool HasPositionChanged()
        {
            var rect = new RECT();
            if (PInvoke.GetWindowRect(_windowHwnd, out rect))
            {
                bool hasChanged = _previousRect.top != rect.top || _previousRect.bottom != rect.bottom || _previousRect.right != rect.right || _previousRect.left != rect.left;
                _previousRect = rect;
                return hasChanged;
            }
            return false;
        }

        private void RaisePositionChanged()
        {
            PositionChanged?.Invoke(this, PositionChangedEventArgs.Empty);
        }

        /// <summary>
        /// The WindowsApi helpers unpack x and y from the 64-bit value of lParam.
        /// </summary>
        private Point GetPointFromLParam(LPARAM lParam)
        {
            IntPtr retval = lParam.Value;
            int x = WindowsApi.GetXFromLParam(retval.ToInt64());
            int y = WindowsApi.GetYFromLParam(retval.ToInt64());
            return new Point(x, y);
        }
    }
}
