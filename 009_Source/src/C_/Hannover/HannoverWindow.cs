/*
 * Tracks whether keyboard focus is inside the document shown in this window. A focus WinEvent hook
 * set in the constructor updates _focused through WinEventProc. GetActive combines that flag with
 * the window's own focus state. DisposeCore removes the hook before the base cleanup.
 */
using Accessibility;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.Accessibility;
using AutomationCommon;
using AppAccessible = ManagedIAccessible2.Accessible;
using Accessible2 = ManagedIAccessible2.Accessible2;
using Text = ManagedIAccessible2.AccessibleText;
using System.Collections.Generic;

namespace IA2Text
{
    internal class HannoverWindow : IA2Window
    {
        private const uint EVENT_OBJECT_FOCUS = 0x8005;

        private readonly WINEVENTPROC _winEventProc;
        private readonly List<UnhookWinEventSafeHandle> _winEventHandles = new();
        /// <summary>
        /// Starts true, so until the first focus event arrives the window counts as active on
        /// window focus alone.
        /// </summary>
        private bool _focused = true;

        internal HannoverWindow(Accessible2 editor, IA2Application application) : base(editor, application)
        {
            // The delegate is kept in a field so it stays reachable for as long as the native hook
            // can call it.
            _winEventProc = WinEventProc;
            // Process and thread 0 hook focus events from every process, delivered out of context.
            _winEventHandles.Add(PInvoke.SetWinEventHook(
                EVENT_OBJECT_FOCUS,
                EVENT_OBJECT_FOCUS,
                null,
                _winEventProc,
                0,
                0,
                PInvoke.WINEVENT_OUTOFCONTEXT));
        }

        protected override bool GetActive()
        {
            return IsHwndFocused && _focused;
        }

        protected override void DisposeCore()
        {
            _winEventHandles.ForEach(x => x.Dispose());
            _winEventHandles.Clear();
            WinEventHelper.DelayGC(_winEventProc);

            base.DisposeCore();
        }

        private void WinEventProc(HWINEVENTHOOK hWinEventHook, uint @event, HWND hwnd, int idObject, int idChild, uint dwEventThread, uint dwmsEventTime)
        {
            try
            {
                if (@event == EVENT_OBJECT_FOCUS)
                {
                    // Focus counts only when it lands in this window's handle and on the document
                    // object or one of its descendants; exceptions are discarded so none escapes
                    // into the native callback.
                    _focused = hwnd == Hwnd && Application.Document.IsSelfOrDescendant(hwnd, idObject, idChild);
                }
            }
            catch
            {
            }
        }
    }
}
