/*
 * Supplies an overlay with the geometry of a Word editing window. Subclasses provide the window
 * handles, the document and the cached window object, and this base class derives the caret
 * rectangle, DPI scale and visible document span from them. SetOverlayPosition sizes the overlay
 * to the text editor and stores that rectangle in Bounds, which the visible-range scan probes, so
 * it must run before GetVisibleScreenLimitsAsDocPosition; with empty Bounds each scan makes only
 * one probe at (0,0). HavePointersChanged remembers the last handle set so that callers can detect
 * recreated windows. Dispose runs DisposeCore once and then raises Disposed.
 */
using MelmeFen.Dpi;
using MelmeFen.Utils;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.HiDpi;
using ManagedOffice;
using PRITENOTextObjectModel;
using Microsoft.Office.Interop.Word;
using MelmeFen.Highlights;

namespace MelmeFen.HighlightsOverlay
{
    /// <summary>
    /// Provides report/editing window display information
    /// </summary>
    public abstract class BaseNativeWindow : IOverlaidWindow, IDisposable
    {
        /// <summary>
        /// Created in the constructor with this window, so it exists for the object's whole life.
        /// </summary>
        private readonly WordEditor _textEditor;
        /// <summary>
        /// Handle set stored by the last call to HavePointersChanged that reported a change; null
        /// before the first such call.
        /// </summary>
        private IntPtr[] _ptrs;
        /// <summary>
        /// Result of the last visible-range scan; (0,0) until the first scan, and (-1,-1) after a
        /// failed one.
        /// </summary>
        private (int startDocPosition, int endDocPosition) _cachedVisibleScreenLimits;

        public abstract IntPtr GetHwnd();

        public abstract IntPtr GetTextEditorHwnd();

        public abstract IntPtr GetVScrollHwnd();

        public abstract IntPtr GetHScrollHwnd();

        public abstract IDocument GetDocument();

        protected abstract ManagedWindow GetCachedWindow();

        public BaseNativeWindow()
        {
            _textEditor = new WordEditor(this);
        }

        public bool SupportsHighlights => true;

        public HighlightPlacement HighlightPlacement => HighlightPlacement.InOverLay;

        public bool SupportsInlineAssistant => true;
        public bool CanGetRangeEndpoints => true;

        public DPI_AWARENESS_CONTEXT GetDpiAwarenessContext()
        {
            return DpiContext.OfficeDpiAwarenessContext;
        }

        public IntPtr GetFullPageHwnd()
        {
            // Any exception from the child-window search is swallowed and reported as IntPtr.Zero,
            // the same value a missing handle has.
            try
            {
                // Specific to Word
                return MelmeFen.Utils.WindowsApi.FindChildWindowByClassName(GetHwnd(), "FullpageUIHost", true);
            }
            catch
            {
                return IntPtr.Zero;
            }
        }


        public Rectangle GetCaretPosition()
        {
            // The success flag is discarded, so when there is no cached window callers get
            // Rectangle.Empty rather than an error.
            TryGetCaretPosition(out var position);
            return position;
        }

        public bool TryGetCaretPosition(out Rectangle rect)
        {
            var window = GetCachedWindow();
            if (window != null)
            {
                // The selection and its range are disposed at the end of the block. The rectangle
                // is what GetPoint reports for the whole selection range, so for an extended
                // selection it covers that range, not only the insertion point.
                using var selection = window.Selection;
                using var selectionRange = selection.Range;
                int x = 0, y = 0, width = 0, height = 0;
                window.GetPoint(out x, out y, out width, out height, selectionRange);
                rect = new Rectangle(x, y, width, height);
                return true;
            }
            rect = Rectangle.Empty;
            return false;
        }

        public event EventHandler ViewChanged;
        public event EventHandler Deactivated;
        public event EventHandler RequestHidePopupsOnScroll;
        public event EventHandler Disposed;

        #region IDisposable

        public bool IsDisposed { get; private set; }

        #endregion

        #region IOverlaidWindow Support

        public bool SupportsVisibleWindow => true;

        /// <summary>
        /// The hosting window
        /// </summary>
        public IWindow Window => GetCachedWindow();

        /// <summary>
        /// Provides coordinates and behaviour for the actual document text editor
        /// </summary>
        public ITextEditor TextEditor => _textEditor;

        public ITaskRunner TextTaskRunner => TaskRunner.Instance;

        public Rectangle Bounds { get; protected set; }

        public (int startDocPosition, int endDocPosition) CachedVisibleScreenLimits => _cachedVisibleScreenLimits;

        public PointF GetScale()
        {
            // One factor is used for both axes, taken from the screen that holds the main window
            // handle, so the result can change when the window moves to another monitor.
            var screen = Screen.FromHandle(GetHwnd());
            float scale = DpiContext.Singleton().GetDpiScaleForScreen(screen);
            return new PointF(scale, scale);
        }

        #endregion

        #region Pointer Change Detection

        /// <summary>
        /// Checks to see if a pointer change has been detected.
        /// On true, the class state is cached to check for future changes.
        /// </summary>
        /// <returns>
        /// True if a handle has been changed or if the cached handles are out of date;
        /// False if reference to this ptr hasn't been changed since last check.
        /// </returns>
        public bool HavePointersChanged()
        {
            return HavePointersChanged(GetHwnd(), GetTextEditorHwnd(), GetHScrollHwnd(), GetVScrollHwnd());
        }

        #endregion Pointer Change Detection

        #region Word Specific

        public ValueTuple<int, int> GetVisibleScreenLimitsAsDocPosition()
        {
            // The span is recomputed on every call and stored, so CachedVisibleScreenLimits always
            // reflects the latest scan, including a (-1,-1) failure.
            _cachedVisibleScreenLimits = GetVisibleScreenLimitsAsDocPositionCore();
            return _cachedVisibleScreenLimits;
        }

        private (int startDocPosition, int endDocPosition) GetVisibleScreenLimitsAsDocPositionCore()
        {
            // Either end stays -1 when no probe lands in the main text story.
            int startDocPosition = -1;
            int endDocPosition = -1;

            var window = GetCachedWindow();
            var top = Bounds.Top;
            var right = Bounds.Right;
            var left = Bounds.Left;
            var y = top;
            var bottom = Bounds.Bottom;

            ManagedRange wordRangeStart = null;
            ManagedRange wordRangeEnd = null;

            try
            {
                // Probes a grid from the top-left corner, stepping 30 right and, on each wrap, 80
                // down, until a point falls in the main text story. With Left 0, Right 100, Top 0
                // and Bottom 200 it tries x = 0, 30, 60, 90 on rows y = 0, 80, 160, which is at
                // most 12 probes, and then gives up.
                while (wordRangeStart == null || wordRangeStart.StoryType != WdStoryType.wdMainTextStory)
                {
                    // Each rejected range is disposed before the next probe replaces it; the last
                    // one is disposed in finally.
                    wordRangeStart?.Dispose();
                    wordRangeStart = window.RangeFromPoint(left, y);
                    left += 30;
                    if (left > right)
                    {
                        left = Bounds.Left;
                        y += 80;
                    }
                    if (y > bottom)
                    {
                        break;
                    }
                }

                // The loop can also end by breaking, holding null or a range from another story,
                // so the story type is checked again.
                if (wordRangeStart != null && wordRangeStart.StoryType == WdStoryType.wdMainTextStory)
                {
                    startDocPosition = wordRangeStart.Start;
                }

                // Mirrors the first scan from the bottom-right corner, stepping left and then up.
                // It takes the range's End so that the span reaches the last visible character.
                left = right;
                y = bottom;
                while (wordRangeEnd == null || wordRangeEnd.StoryType != WdStoryType.wdMainTextStory)
                {
                    wordRangeEnd?.Dispose();
                    wordRangeEnd = window.RangeFromPoint(left, y);
                    left -= 30;
                    if (left < Bounds.Left)
                    {
                        left = right;
                        y -= 80;
                    }
                    if (y < top)
                    {
                        break;
                    }
                }

                if (wordRangeEnd != null && wordRangeEnd.StoryType == WdStoryType.wdMainTextStory)
                {
                    endDocPosition = wordRangeEnd.End;
                }

                return (startDocPosition, endDocPosition);
            }
            catch
            {
                // Any failure, including a null cached window or a COM error from RangeFromPoint,
                // collapses both ends to -1.
                return (-1, -1);
            }
            finally
            {
                wordRangeStart?.Dispose();
                wordRangeEnd?.Dispose();
            }
        }

        #endregion

        public void SetOverlayPosition(IntPtr overlayHwnd)
        {
            // The editor bounds are read and the overlay is resized inside the Office DPI
            // awareness context, so both use the same coordinate scaling.
            using (new DpiContextBlock(GetDpiAwarenessContext()))
            {
                var textEditorRect = TextEditor.Bounds;
                MelmeFen.Utils.WindowsApi.ResizeWindow(overlayHwnd, textEditorRect);
                // This stored rectangle is the area that the visible-range scan probes.
                this.Bounds = textEditorRect;
            }
        }

        public void RaiseViewChanged()
        {
            ViewChanged?.Invoke(this, EventArgs.Empty);
        }

        public void HidePopupsOnScroll()
        {
            RequestHidePopupsOnScroll?.Invoke(this, EventArgs.Empty);
        }

        #region IDisposable

        public void Dispose()
        {
            // Repeated calls do nothing. IsDisposed is set before Disposed fires, so handlers
            // already see the object as disposed.
            if (!IsDisposed)
            {
                DisposeCore();
                IsDisposed = true;
                Disposed?.Invoke(this, EventArgs.Empty);
            }
        }

        protected virtual void DisposeCore()
        {
        }

        protected void ThrowIfDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        #endregion

        /// <summary>
        /// Checks to see if any of the given pointers have been changed since
        /// the last call. On change the pointers are cached and true is returned.
        /// </summary>
        /// <param name="ptrs">Pointers to check</param>
        /// <returns>
        /// True if a pointer was different or the cache needed refreshing/initialising.
        /// </returns>
        protected bool HavePointersChanged(params IntPtr[] ptrs)
        {
            // An all-zero set gives nothing to compare. The cache is left untouched, so the next
            // real set is still compared against the previous one.
            if (ptrs.All(x => x == IntPtr.Zero))
            {
                return false;
            }
            // The first call, or a call with a different number of handles, stores the set and
            // counts as a change.
            if (_ptrs == null || _ptrs.Length != ptrs.Length)
            {
                _ptrs = ptrs;
                return true;
            }
            for (int i = 0; i < _ptrs.Length - 1; i++) // Check only the non null pointers, ignoring last one which might change
            {
                // A handle that is now zero is not counted as a change. When another handle
                // differs, the whole new set, zeros included, replaces the cache. In the
                // parameterless overload the last, unchecked handle is the vertical scroll bar's.
                if (_ptrs[i] != ptrs[i] && ptrs[i] != IntPtr.Zero)
                {
                    _ptrs = ptrs;
                    return true;
                }
            }
            return false;
        }

    }

}
