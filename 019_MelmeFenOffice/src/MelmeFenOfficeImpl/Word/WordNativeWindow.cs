/*
 * Wraps a Word window as a native overlay target, resolving its top-level handle once and lazily
 * finding the document area and scrollbar child windows by class name. Found child handles are
 * cached and reused only while they are still children of the top-level window; otherwise they are
 * looked up again, and any lookup failure yields a zero handle. The document is read through the
 * managed window, and failures there map to null.
 */
using System;
using ManagedOffice;
using MelmeFen.Utils;
using PRITENOTextObjectModel;
using Windows.Win32;
using Windows.Win32.Foundation;

namespace MelmeFen.HighlightsOverlay
{
    public class WordNativeWindow : BaseNativeWindow, IOverlaidWindow
    {
        private readonly ManagedWindow _window;
        private readonly IntPtr _hwnd;
        private IntPtr _textEditorHwnd;

        private IntPtr _hScrollHwnd;
        private IntPtr _vScrollHwnd;

        public WordNativeWindow(ManagedWindow window)
        {
            _window = window ?? throw new ArgumentNullException(nameof(window));

            _hwnd = GetHwnd(_window);
        }

        protected override ManagedWindow GetCachedWindow()
        {
            return _window;
        }

        public override IntPtr GetHwnd()
        {
            return _hwnd;
        }

        public override IntPtr GetTextEditorHwnd()
        {
            // IsChild rejects a cached handle that is no longer under the top-level window; a zero
            // result is cached too, so the search runs again on the next call.
            if (_textEditorHwnd != IntPtr.Zero && PInvoke.IsChild((HWND)_hwnd, (HWND)_textEditorHwnd))
            {
                return _textEditorHwnd;
            }

            _textEditorHwnd = FindTextEditorHwnd();
            return _textEditorHwnd;
        }

        public override IDocument GetDocument()
        {
            ThrowIfDisposed();

            try
            {
                return GetCachedWindow()?.Document;
            }
            catch
            {
                //COM exception can happen here when there is no document open. We behave in the same way it would behave before
                //null was returned and just return null.
                return null;
            }
        }

        public override IntPtr GetHScrollHwnd()
        {
            if (_hScrollHwnd != IntPtr.Zero && PInvoke.IsChild((HWND)_hwnd, (HWND)_hScrollHwnd))
            {
                return _hScrollHwnd;
            }

            _hScrollHwnd = FindHScrollHwnd();
            return _hScrollHwnd;
        }

        public override IntPtr GetVScrollHwnd()
        {
            if (_vScrollHwnd != IntPtr.Zero && PInvoke.IsChild((HWND)_hwnd, (HWND)_vScrollHwnd))
            {
                return _vScrollHwnd;
            }

            _vScrollHwnd = FindVScrollHwnd();
            return _vScrollHwnd;
        }

        /// <summary>
        /// Newer versions expose the handle directly; older ones find the top-level window of class
        /// OpusApp whose title is the window caption, a dash and the application caption.
        /// </summary>
        private static IntPtr GetHwnd(ManagedWindow window)
        {
            if (OfficeVersion.Is2013OrNewer)
            {
                return new IntPtr(window.Hwnd);
            }


            // The using disposes the application wrapper once its caption has been read.
            using (ManagedApplication application = window.Application)
            {
                return (IntPtr)PInvoke.FindWindow("OpusApp", window.Caption + " - " + application.Caption);
            }
        }

        private IntPtr FindTextEditorHwnd()
        {
            try
            {
                return WindowsApi.FindChildWindowByClassName(_hwnd, "_WwG", true);
            }
            catch
            {
                return IntPtr.Zero;
            }
        }

        private IntPtr FindHScrollHwnd()
        {
            try
            {
                // Both scrollbars are looked up inside the _WwB child window, whereas the text
                // editor is found as _WwG.
                return WindowsApi.FindHorizontalScrollbar(WindowsApi.FindChildWindowByClassName(this.GetHwnd(), "_WwB", false));
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }

        }


        private IntPtr FindVScrollHwnd()
        {
            try
            {
                return WindowsApi.FindVerticalScrollbar(WindowsApi.FindChildWindowByClassName(this.GetHwnd(), "_WwB", false));
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }
        }


    }
}
