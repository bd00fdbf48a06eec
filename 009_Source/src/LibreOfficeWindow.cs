/*
 * Decides whether a LibreOffice window is active by combining the base's window focus check with a
 * focus event hook. The hook is installed in the constructor and removed on dispose. It updates a
 * flag recording whether the last focus event landed on this window's document or one of its
 * descendants.
 */
using AutomationCommon;
using Windows.Win32.UI.Accessibility;
using ManagedIAccessible2;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using PRITENOTextObjectModel;
using Windows.Win32.Foundation;
using Windows.Win32;

#nullable enable

namespace IA2Text
{
    internal partial class LibreOfficeWindow : IA2Window
    {
        private const uint WINEVENT_SKIPOWNPROCESS = 0x0002;

        private readonly List<UnhookWinEventSafeHandle> _winEventHandles;

        private readonly WINEVENTPROC _winEventProc;

        private bool _focused;

        internal LibreOfficeWindow(Accessible2 editor, IA2Application application)
            : base(editor, application)
        {
            _winEventHandles = new List<UnhookWinEventSafeHandle>();
            // Starts true so the window counts as active before any focus event arrives.
            this._focused = true;
            _winEventProc = WinEventProc;
            // Process and thread 0 with no module hook every process out of context, while
            // skipping this process's own events. The delegate field keeps the callback reachable
            // while the hook exists.
            _winEventHandles.Add(PInvoke.SetWinEventHook(PInvoke.EVENT_OBJECT_FOCUS, PInvoke.EVENT_OBJECT_FOCUS, null, _winEventProc, 0, 0, WINEVENT_SKIPOWNPROCESS));
        }

        protected override bool GetActive() => IsHwndFocused && _focused;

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
                // Any exception from this check is discarded, leaving the flag at its previous
                // value.
                if (@event == PInvoke.EVENT_OBJECT_FOCUS)
                    this._focused = hwnd == Hwnd && this.Application.Document.IsSelfOrDescendant(hwnd, idObject, idChild);
            }
            catch (Exception)
            {
            }

        }
    }
}
