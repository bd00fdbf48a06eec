namespace MelmeFen.Utils
{
    using System;
    using System.Drawing;
    using System.Linq;
    using AutomationCommon;
    using MelmeFen.HighlightsOverlay;
    using Windows.Win32;
    using Windows.Win32.Foundation;
    using Windows.Win32.UI.Accessibility;

    /// <summary>
    /// Listens to an IA2 editor's window for clicks (through <see cref="RawInputManager"/>), and for the location changes
    /// (other than the caret's) and the ends of scrolls that its window reports (WinEvent hooks on the window's thread, so
    /// they arrive on the thread that made the listener).
    /// </summary>
    class IA2TextEditorListener : ITextEditorListener
    {
        private readonly IntPtr _hwnd;
        private readonly WINEVENTPROC _winEventProc;
        private readonly UnhookWinEventSafeHandle[] _hooks;

        private IA2TextEditorListener(IA2TextEditor textEditor)
        {
            _hwnd = textEditor.Hwnd;
            _winEventProc = WinEventProc;
            uint threadId = PInvoke.GetWindowThreadProcessId((HWND)_hwnd, out uint processId);
            _hooks = new[] { PInvoke.EVENT_SYSTEM_SCROLLINGEND, PInvoke.EVENT_OBJECT_LOCATIONCHANGE }.Select(e =>
                PInvoke.SetWinEventHook(e, e, null, _winEventProc, processId, threadId, PInvoke.WINEVENT_OUTOFCONTEXT)).ToArray();
            RawInputManager.Current.MouseLeftButtonDown += OnMouseLeftButtonDown;
            RawInputManager.Current.MouseLeftButtonUp += OnMouseLeftButtonUp;
        }

        public event EventHandler<PositionChangedEventArgs> PositionChanged;

        public event EventHandler<ScrollEventArgs> Scroll;

        public event EventHandler<Point> MouseLeftButtonDown;

        public event EventHandler<Point> MouseLeftButtonUp;

        public event EventHandler<Point> MouseRightButtonDown { add { } remove { } }

        public static IA2TextEditorListener Get(IA2TextEditor textEditor, nint parentHwnd)
        {
            return new IA2TextEditorListener(textEditor);
        }

        public void Refresh()
        {
        }

        public void Dispose()
        {
            Array.ForEach(_hooks, x => x.Dispose());
            WinEventHelper.DelayGC(_winEventProc);
            RawInputManager.Current.MouseLeftButtonDown -= OnMouseLeftButtonDown;
            RawInputManager.Current.MouseLeftButtonUp -= OnMouseLeftButtonUp;
        }

        private void WinEventProc(HWINEVENTHOOK hWinEventHook, uint @event, HWND hwnd, int idObject, int idChild, uint idEventThread, uint dwmsEventTime)
        {
            if ((nint)hwnd != _hwnd)
            {
                return;
            }

            if (@event == PInvoke.EVENT_SYSTEM_SCROLLINGEND)
            {
                Scroll?.Invoke(this, ScrollEventArgs.Empty);
            }
            else if (idObject != PInvoke.OBJID_CARET)
            {
                PositionChanged?.Invoke(this, PositionChangedEventArgs.Empty);
            }
        }

        private void OnMouseLeftButtonDown(object sender, RawInputMouseEventArgs e)
        {
            if (!e.Handled && e.Hwnd == _hwnd)
            {
                MouseLeftButtonDown?.Invoke(this, e.Location);
            }
        }

        private void OnMouseLeftButtonUp(object sender, RawInputMouseEventArgs e)
        {
            if (!e.Handled && e.Hwnd == _hwnd)
            {
                MouseLeftButtonUp?.Invoke(this, e.Location);
            }
        }
    }
}
