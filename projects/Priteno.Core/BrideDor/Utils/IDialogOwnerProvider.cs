using System;

namespace BrideDor.Utils
{
    /// <summary>
    /// Gives the window that owns the dialogs the program opens.
    /// </summary>
    public interface IDialogOwnerProvider
    {
        IntPtr GetDialogOwner();
    }
}
