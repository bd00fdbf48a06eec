/*
 * Describes a document window that highlights are drawn over. It exposes capability flags, the
 * native handle, document, editor and task-runner objects, screen bounds, scale, DPI awareness
 * context, caret position and the visible area as document positions. SetOverlayPosition takes the
 * overlay window's own handle.
 */
using System;
using System.Drawing;
using MelmeFen.Highlights;
using PRITENOTextObjectModel;

namespace MelmeFen.HighlightsOverlay
{
    public interface IOverlaidWindow : IDisposable
    {
        bool SupportsVisibleWindow { get; }
        bool SupportsHighlights { get; }
        bool SupportsInlineAssistant { get; }
        bool CanGetRangeEndpoints { get; }
        HighlightPlacement HighlightPlacement { get; }

        nint GetHwnd();
        IDocument GetDocument();
        IWindow Window { get; }
        ITextEditor TextEditor { get; }
        ITaskRunner TextTaskRunner { get; }

        Rectangle Bounds { get; }

        PointF GetScale();
        /// <summary>
        /// The same context type that DpiContextBlock switches the thread to.
        /// </summary>
        Windows.Win32.UI.HiDpi.DPI_AWARENESS_CONTEXT GetDpiAwarenessContext();
        Rectangle GetCaretPosition();
        bool TryGetCaretPosition(out Rectangle rect);
        bool HavePointersChanged();
        ValueTuple<int, int> GetVisibleScreenLimitsAsDocPosition();

        void SetOverlayPosition(nint overlayHwnd);
        bool IsDisposed { get; }

        event EventHandler Deactivated;
        event EventHandler Disposed;
    }
}
