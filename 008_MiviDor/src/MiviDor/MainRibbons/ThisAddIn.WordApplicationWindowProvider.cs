/*
 * Returns the native handle of the active Word window for the shared window-handle base class.
 * When OfficeVersion.Is2013OrNewer is true it reads the window's Hwnd directly; otherwise it looks
 * up a top-level window by class name and caption. It returns IntPtr.Zero when there is no active
 * window or a COM call throws.
 */
using System;
using System.Runtime.InteropServices;
using ManagedOffice;
using MelmeFen.Utils;

namespace GalmeVel
{
    public class WordWindowHandleProvider : BrideDor.Utils.OfficeWindowHandleProvider
    {
        protected override string OfficeWindowClassName => "OpusApp";

        protected override IntPtr GetOfficeWindowHandleCore()
        {
            try
            {
                var app = ManagedApplication.Current;

                using (var activeWindow = app.ActiveWindow)
                {
                    if (activeWindow != null)
                    {
                        if (OfficeVersion.Is2013OrNewer)
                        {
                            return new IntPtr(activeWindow.Hwnd);
                        }

                        // The title searched for joins the window caption and the application
                        // caption with " - ", e.g. "Doc1" and "App" give "Doc1 - App".
                        return Windows.Win32.PInvoke.FindWindow(OfficeWindowClassName, $"{activeWindow.Caption} - {app.Caption}");
                    }
                }
            }
            catch (COMException)
            {
            }

            return IntPtr.Zero;
        }
    }
}
