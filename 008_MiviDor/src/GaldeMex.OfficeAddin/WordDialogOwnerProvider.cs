/*
 * Resolves the native handle of Word's active window, returning IntPtr.Zero when there is no
 * active window or a COM call fails so that Windows picks the parent.
 */
using BrideDor.Utils;
using System;
using System.Runtime.InteropServices;
using ManagedOffice;
using Windows.Win32;

namespace MiviDor
{
    public class WordDialogOwnerProvider : OfficeDialogOwnerProvider
    {
        protected override string MainWindowClassName { get; } = "OpusApp";

        protected override IntPtr GetActiveWindowHandle()
        {
            try
            {
                var wordApplication = ManagedApplication.Current;
                using var activeWindow = wordApplication.ActiveWindow;
                if (activeWindow != null)
                {
                    if (OfficeVersion.Is2013OrNewer)
                    {
                        return new IntPtr(activeWindow.Hwnd);
                    }

                    // On versions older than 2013 the window is looked up by the main window class
                    // and a title built as the window caption, a dash, then the application
                    // caption.
                    return PInvoke.FindWindow(MainWindowClassName, $"{activeWindow.Caption} - {wordApplication.Caption}");
                }
            }
            catch (COMException)
            {
                // If we got here, Word is closing, so quit and let Windows handle parenting us.
            }

            return IntPtr.Zero;
        }
    }
}
