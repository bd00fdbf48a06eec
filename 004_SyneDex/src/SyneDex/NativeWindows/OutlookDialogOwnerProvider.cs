/*
 * Supplies the handle of the application's active window as a dialog owner. It queries the active
 * window's inner COM object for IOleWindow and returns IntPtr.Zero when there is no active window
 * or the interface is missing.
 */
using ManagedOffice;
using BrideDor.Utils;
using SyneDex.ManagedObjects;
using System;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Outlook;
using Windows.Win32.Foundation;
using Windows.Win32.System.Ole;

namespace SyneDex
{
    public class OutlookDialogOwnerProvider : OfficeDialogOwnerProvider
    {
        protected override string MainWindowClassName => "rctrl_renwnd32";


        protected override IntPtr GetActiveWindowHandle()
        {
            // Disposing the wrapper here does not affect the result, because the handle is a plain
            // value copied out before disposal.
            using (var activeWindow = OutlookApplication.Current.ActiveWindow())
            {
                if (activeWindow?.InnerObject is IOleWindow oleWindow)
                {
                    HWND hwnd; unsafe { oleWindow.GetWindow(&hwnd); }
                    return (IntPtr)hwnd;
                }

                return IntPtr.Zero;
            }
        }
    }
}
