using System;

namespace BrideDor.Utils
{
    /// <summary>
    /// The base of the add-ins' Office window providers: the handle of the host's active window, and its main window's class.
    /// </summary>
    public abstract class OfficeWindowHandleProvider
    {
        protected abstract string OfficeWindowClassName { get; }

        protected abstract IntPtr GetOfficeWindowHandleCore();
    }
}
