using System;
using System.Windows.Interop;
using Windows.Win32;
using Windows.Win32.Foundation;

namespace MelmeFen.Utils
{
    /// <summary>
    /// A hidden window that we can communicate with by posting messages. Since posting messages
    /// is a non-blocking process, doing so won't cause the TextEditorKeyDown event to be skipped.
    /// </summary>
    internal class MessageOnlyWindow : IDisposable
    {
        private const int TextEditorKeyDownMessage = 0xB000;
        private readonly HwndSource _hwndSource;

        public MessageOnlyWindow()
        {
            // For a description of message-only windows see:
            // http://msdn.microsoft.com/en-us/library/ms632599%28VS.85%29.aspx#message_only
            _hwndSource = new HwndSource(0, 0, 0, 0, 0, "", (nint)HWND.HWND_MESSAGE);
        }

        /// <summary>
        /// This may throw if the window has been disposed.
        /// </summary>
        public nint Handle => _hwndSource.Handle;

        public void NotifyTextEditorKeyDown()
        {
            PInvoke.PostMessage((HWND)Handle, TextEditorKeyDownMessage, 0, 0);
        }

        public void Dispose()
        {
            _hwndSource.Dispose();
        }
    }
}
