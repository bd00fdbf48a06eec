/*
 * Extension helpers that read the native window handle of an explorer or inspector through the COM
 * IOleWindow interface.
 */
using System.Runtime.CompilerServices;
using MelmeFen.Utils;
using Microsoft.Office.Interop.Outlook;
using Windows.Win32;
using Windows.Win32.System.Ole;
using Windows.Win32.Foundation;

namespace SyneDex
{
    static class OutlookUtils
    {
        #region Methods

        public static HWND GetHwnd(this Explorer explorer) => GetHandle(explorer);

        public static HWND GetHwnd(this Inspector inspector) => GetHandle(inspector);

        /// <summary>
        /// Returns a default (zero) HWND when the object does not implement IOleWindow, so callers
        /// must check for zero.
        /// </summary>
        public static HWND GetHandle(object comWidnow)
        {
            if (comWidnow is IOleWindow oleWindow)
            {
                oleWindow.GetWindow(out HWND hwnd);
                return hwnd;
            }

            return default;
        }

        #endregion
    }
}
