using System;
using Windows.Win32;

namespace BrideDor.Utils
{
    /// <summary>
    /// Gives the handle of the Office window the add-in works in: the host's active window, or else its main window, found by
    /// its window class.
    /// </summary>
    public abstract class OfficeWindowHandleProvider
    {
        protected abstract string OfficeWindowClassName { get; }

        protected abstract IntPtr GetOfficeWindowHandleCore();

        public IntPtr GetOfficeWindowHandle()
        {
            var hwnd = GetOfficeWindowHandleCore();
            return hwnd != IntPtr.Zero ? hwnd : (IntPtr)PInvoke.FindWindow(OfficeWindowClassName, null);
        }
    }
}
