/*
 * Base for native windows laid over a managed document; the document is passed in and disposed
 * together with this object. A Word window is picked from the document's windows and cached. Each
 * time the cache is read, it is probed and fetched again if the probe throws. Native handles are
 * found through a top-level window with class "rctrl_renwnd32" and the caption supplied by the
 * subclass, and then through child class names. Any lookup failure yields IntPtr.Zero instead of
 * an exception.
 */
using ManagedOffice;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Utils;
using System;
using System.Linq;
using Windows.Win32;

namespace SyneDex
{
    internal abstract partial class OutlookNativeWindowBase : BaseNativeWindow, IOverlaidWindow
    {
        private ManagedWindow _cachedWindow;

        protected abstract string GetCaption();

        public bool ScrollingIntoView => ManagedWindow.ScrollingIntoView;

        protected OutlookNativeWindowBase(ManagedDocument document)
        {
            _document = document ?? throw new ArgumentNullException(nameof(document));
        }

        /// <summary>
        /// The cache is filled on first use and revalidated on every call, so a window that has
        /// gone away is replaced. GetWindow may still return null.
        /// </summary>
        protected override ManagedWindow GetCachedWindow()
        {
            if (_cachedWindow == null)
            {
                _cachedWindow = GetWindow();
            }

            if (_cachedWindow != null)
            {
                // Make sure this window is valid
                try
                {
                    // Reading Active is only a liveness probe. A stale COM window throws here, and
                    // that sends control to the refetch.
                    _ = _cachedWindow.Active;
                }
                catch
                {
                    _cachedWindow = GetWindow();
                }
            }

            return _cachedWindow;
        }

        private ManagedWindow GetWindow()
        {
            using (var windows = _document.Windows)
            {
                // Prefers the active window and falls back to the first window. The result is null
                // when the collection is empty.
                return windows.FindAndDisposeNonMatches(x => x.Active)
                    ?? windows.FirstOrDefault();
            }
        }

        /// <summary>
        /// Base cleanup runs first, then the cached window is released. The document is disposed
        /// last, because this object took ownership of it in the constructor.
        /// </summary>
        protected override void DisposeCore()
        {
            base.DisposeCore();
            _cachedWindow?.Dispose();
            _cachedWindow = null;
            _document.Dispose();
        }

        public override IntPtr GetTextEditorHwnd()
        {
            try
            {
                // Searches the child windows of the top-level handle for class "_WwG". A failed
                // lookup returns zero.
                return GetHwnd().FindChildWindowByClassName("_WwG", true);
            }
            catch
            {
                return IntPtr.Zero;
            }
        }

        public override IntPtr GetVScrollHwnd()
        {
            try
            {
                // The scrollbars are looked up under the "_WwB" child window and not under the
                // text editor window.
                return GetHwnd().FindChildWindowByClassName("_WwB", true).FindVerticalScrollbar();
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }
        }

        public override IntPtr GetHScrollHwnd()
        {
            try
            {
                return GetHwnd().FindChildWindowByClassName("_WwB", true).FindHorizontalScrollbar();
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }
        }

        public override IntPtr GetHwnd()
        {
            try
            {
                // The subclass caption picks out which window of this class to use. If two windows
                // share a caption, the match is not unique.
                return PInvoke.FindWindow("rctrl_renwnd32", GetCaption());
            }
            catch
            {
                return IntPtr.Zero;
            }
        }

        public override PWATextObjectModel.IDocument GetDocument()
        {
            // The check is needed because _document is disposed in DisposeCore.
            ThrowIfDisposed();
            return _document;
        }
    }
}
