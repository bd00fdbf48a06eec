/*
 * GetDialogOwner returns IntPtr.Zero as the owner handle for every dialog.
 */
using System;

namespace BrideDor.Utils;

internal class DialogOwnerProvider : IDialogOwnerProvider
{
    public IntPtr GetDialogOwner() => IntPtr.Zero;
}
