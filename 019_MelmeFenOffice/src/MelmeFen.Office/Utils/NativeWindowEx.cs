/*
 * Subclasses an existing native window with the common-controls subclass API. SubClassProc is
 * installed under the given id when the object is built, and removed on Dispose or when the window
 * receives WM_NCDESTROY. Derived classes override SubClassProc to see messages and then call the
 * base, which passes each message to DefSubclassProc.
 */
using System;
using CalnoVex;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.Shell;

namespace MelmeFen.Utils
{
    internal class NativeWindowEx : IDisposable
    {
        /// <summary>
        /// The id used when subclassing the window
        /// </summary>
        private readonly nuint _uIdSubclass;

        private readonly HWND _WndHandle;
        /// <summary>
        /// The delegate is held in a field so it stays referenced while native code can call it.
        /// The same instance is passed to RemoveWindowSubclass so the removal matches the install.
        /// </summary>
        private readonly SUBCLASSPROC _WinProcInner;

        public NativeWindowEx(nuint subClsID, nint hWnd)
        {
            _uIdSubclass = subClsID;
            _WndHandle = (HWND)hWnd;
            _WinProcInner = SubClassProc;
            // Because the delegate is bound to the virtual SubClassProc, overrides receive the
            // messages. Subclassing starts here, before any derived constructor body runs, and a
            // failure throws out of the constructor.
            AssignHandle();
        }

        ~NativeWindowEx()
        {
        }

        /// <summary>
        /// Releases all resources used by this control.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ReleaseHandle();
                GC.SuppressFinalize(this);
            }
            catch (Exception e)
            {
                // Errors during removal go to the global error log instead of propagating out of
                // Dispose.
                GlobalExceptionHandler.LogError(e);
            }
        }

        private void AssignHandle()
        {
            if (!PInvoke.SetWindowSubclass(_WndHandle, _WinProcInner, _uIdSubclass, UIntPtr.Zero))
                throw new Exception("SetWindowSubClass Failed");
        }

        private void ReleaseHandle()
        {
            bool success = PInvoke.RemoveWindowSubclass(_WndHandle, _WinProcInner, _uIdSubclass);
        }

        protected virtual LRESULT SubClassProc(HWND hWnd, uint Msg, WPARAM wParam, LPARAM lParam, nuint uIdSubclass, nuint dwRefData)
        {
            try
            {
                switch (Msg)
                {
                    // The window is being destroyed, so the subclass removes itself before passing
                    // the message on.
                    case PInvoke.WM_NCDESTROY:
                        PInvoke.RemoveWindowSubclass(_WndHandle, _WinProcInner, _uIdSubclass);
                        return PInvoke.DefSubclassProc(hWnd, Msg, wParam, lParam);
                    default:
                        return PInvoke.DefSubclassProc(hWnd, Msg, wParam, lParam);
                }
            }
            catch
            {
                // Any exception gives a zero result instead of propagating into native message
                // dispatch.
                return default;
            }
        }
    }
}
