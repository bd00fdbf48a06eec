using System;
using Windows.Win32;

namespace BrideDor.Utils
{
    /// <summary>
    /// Gives the Office window that owns the add-in's dialogs: the host's active window, or else its main window, found by
    /// its window class.
    /// </summary>
    public abstract class OfficeDialogOwnerProvider : IDialogOwnerProvider
    {
        protected abstract string MainWindowClassName { get; }

        protected abstract IntPtr GetActiveWindowHandle();

        public IntPtr GetDialogOwner()
        {
            var hwnd = GetActiveWindowHandle();
            return hwnd != IntPtr.Zero ? hwnd : (IntPtr)PInvoke.FindWindow(MainWindowClassName, null);
        }
    }
}
