using System;

namespace BrideDor.Utils
{
    /// <summary>
    /// The base of the add-ins' dialog-owner providers: the handle of the host's active window, and its main window's class.
    /// </summary>
    public abstract class OfficeDialogOwnerProvider
    {
        protected abstract string MainWindowClassName { get; }

        protected abstract IntPtr GetActiveWindowHandle();
    }
}
