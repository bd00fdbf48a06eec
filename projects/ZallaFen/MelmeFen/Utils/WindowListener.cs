namespace MelmeFen.Utils
{
    using System;
    using AutomationCommon;
    using Windows.Win32;
    using Windows.Win32.Foundation;
    using Windows.Win32.UI.Accessibility;

    /// <summary>
    /// Raises <see cref="PositionChanged"/> when a top-level window moves or resizes (a WinEvent hook on its thread for
    /// EVENT_OBJECT_LOCATIONCHANGE), and, if asked, when one of its child windows does (Excel's sheets).
    /// </summary>
    class WindowListener : IDisposable
    {
        private const int OBJID_WINDOW = 0;

        private readonly nint _hwnd;
        private readonly bool _includeChildWindows;
        private readonly WINEVENTPROC _winEventProc;
        private readonly UnhookWinEventSafeHandle _hook;

        private WindowListener(nint hwnd, bool includeChildWindows)
        {
            _hwnd = hwnd;
            _includeChildWindows = includeChildWindows;
            _winEventProc = WinEventProc;
            uint threadId = PInvoke.GetWindowThreadProcessId((HWND)hwnd, out uint processId);
            _hook = PInvoke.SetWinEventHook(PInvoke.EVENT_OBJECT_LOCATIONCHANGE, PInvoke.EVENT_OBJECT_LOCATIONCHANGE, null,
                _winEventProc, processId, threadId, PInvoke.WINEVENT_OUTOFCONTEXT);
        }

        public event EventHandler<PositionChangedEventArgs> PositionChanged;

        public static WindowListener Get(nint hwnd, bool includeChildWindows)
        {
            return new WindowListener(hwnd, includeChildWindows);
        }

        public void Dispose()
        {
            _hook.Dispose();
            WinEventHelper.DelayGC(_winEventProc);
        }

        private void WinEventProc(HWINEVENTHOOK hWinEventHook, uint @event, HWND hwnd, int idObject, int idChild, uint idEventThread, uint dwmsEventTime)
        {
            if (idObject == OBJID_WINDOW && ((nint)hwnd == _hwnd || (_includeChildWindows && PInvoke.IsChild((HWND)_hwnd, hwnd))))
            {
                PositionChanged?.Invoke(this, PositionChangedEventArgs.Empty);
            }
        }
    }
}
