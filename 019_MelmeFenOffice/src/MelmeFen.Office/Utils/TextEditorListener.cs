/*
 * Extends the window listener for the text editor window. It raises Paint on WM_PAINT and, on
 * Office versions older than 2013, posts a notification to a shared hidden message-only window for
 * each WM_KEYDOWN. The message then goes through the base listener as usual.
 */
using System;
using ManagedOffice;
using Windows.Win32;
using Windows.Win32.Foundation;

namespace MelmeFen.Utils
{
    internal class TextEditorListener : NativeWindowListener
    {
        /// <summary>
        /// Static, so one hidden window is shared by every text editor listener.
        /// </summary>
        private static MessageOnlyWindow _messageOnlyWindow;

        public TextEditorListener(nint windowHwnd) : base(windowHwnd)
        {
        }

        public event EventHandler Paint;

        protected override LRESULT SubClassProc(HWND hWnd, uint Msg, WPARAM wParam, LPARAM lParam, nuint uIdSubclass, nuint dwRefData)
        {
            try
            {
                switch (Msg)
                {
                    case PInvoke.WM_PAINT:
                        Paint?.Invoke(null, null);
                        break;
                    case PInvoke.WM_KEYDOWN:
                        if (!OfficeVersion.Is2013OrNewer)
                        {
                            EnsureMessageOnlyWindow();
                            _messageOnlyWindow.NotifyTextEditorKeyDown();
                        }
                        break;
                }
                return base.SubClassProc(hWnd, Msg, wParam, lParam, uIdSubclass, dwRefData);
            }
            catch (Exception e)
            {
                // Exceptions from the Paint handlers, the posting step or the base listener return
                // zero instead of reaching native dispatch.
                return default;
            }
        }

        /// <summary>
        /// Creates the hidden window on first use only; later key presses reuse the same instance.
        /// </summary>
        private static void EnsureMessageOnlyWindow()
        {
            if (_messageOnlyWindow == null)
                _messageOnlyWindow = new MessageOnlyWindow();
        }
    }
}
