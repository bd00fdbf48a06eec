/*
 * Wraps an IAccessible2 document as a text editor that an overlay can track: it reports editor and
 * caret rectangles, visibility, document text and emptiness, and can type text into the editor.
 * Members that call VerifyAccess must run on the automation thread. Position changes come from
 * three sources: the editor listener, the root window listener and a native caret location hook.
 * The two listeners feed OnBoundsChanged, while the hook only refreshes the cached caret
 * rectangle. Bounds start from the window, are clipped to a cached ancestor rectangle for
 * IA2_FromWindow editors, and are rescaled by ChromeBoundsCorrector when the window's DPI differs
 * from the system DPI.
 */
using AutomationCommon;
using ManagedIAccessible2;
using CalnoVex;
using MelmeFen.Dpi;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using IA2Text;
using IAccessible2Lib;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;
using HWND = Windows.Win32.Foundation.HWND;

namespace MelmeFen.HighlightsOverlay
{
    public class IA2TextEditor : AutomationTextEditor, IAutomationTextEditor
    {
        private readonly IA2Application _application;
        private readonly IA2Document _document;
        private readonly IntPtr _hwnd;
        private readonly uint _threadId;
        private readonly IntPtr _rootHwnd;

        /// <summary>
        /// Hook handles returned by SetWinEventHook; disposing a handle removes its hook, which
        /// DisposeCore does for each one.
        /// </summary>
        private readonly List<Windows.Win32.UnhookWinEventSafeHandle> _winEventHandles = new List<Windows.Win32.UnhookWinEventSafeHandle>();
        /// <summary>
        /// Kept in a field so the delegate handed to native code stays reachable for as long as the
        /// hook exists, since a delegate referenced only from the native side could be collected.
        /// </summary>
        private readonly Windows.Win32.UI.Accessibility.WINEVENTPROC _winEventProc;

        private readonly IA2TextEditorListener _textEditorListener;
        private readonly WindowListener _windowListener;

        /// <summary>
        /// Written by WinEventProc when the caret moves and read by CaretBounds; stays empty until
        /// one of them fills it.
        /// </summary>
        private Rectangle _lastCaretBounds;
        private ChromeBoundsCorrector _chromeBoundsCorrector;
        /// <summary>
        /// Ancestor found by TryGetClipRectangle and reused on later calls until its rectangle
        /// stops passing the clip checks.
        /// </summary>
        private Accessible2 _clippingElement;

        public IA2TextEditor(IA2Application application, IntPtr parentHwnd)
        {
            AutomationThread.Current.VerifyAccess();

            _application = application;
            _document = _application.Document;
            Element = _application.Editor;
            EditorInfo = application.EditorInfo;

            _hwnd = Element.WindowHandle;
            _rootHwnd = parentHwnd;

            _winEventProc = WinEventProc;
            // The editor window's thread and process scope the hook below, so WinEventProc only
            // sees location changes raised on that thread; out-of-context delivery runs the
            // callback in this process, and events from this process are skipped.
            _threadId = PInvoke.GetWindowThreadProcessId((HWND)_hwnd, out var processId);
            _winEventHandles.Add(PInvoke.SetWinEventHook(
                    (uint)SYSTEM_EVENT.EVENT_OBJECT_LOCATIONCHANGE,
                    (uint)SYSTEM_EVENT.EVENT_OBJECT_LOCATIONCHANGE,
                    null,
                    _winEventProc,
                    processId,
                    _threadId,
                    (uint)(PInvoke.WINEVENT_OUTOFCONTEXT | PInvoke.WINEVENT_SKIPOWNPROCESS))
            );

            // The editor listener and the root window listener route into the same OnBoundsChanged
            // handler, so a move of either the editor or its window takes one bounds path.
            _textEditorListener = IA2TextEditorListener.Get(this, _rootHwnd);
            _textEditorListener.PositionChanged += OnBoundsChanged;

            _windowListener = WindowListener.Get(_rootHwnd, false);
            _windowListener.PositionChanged += OnBoundsChanged;

            _document.TextChanged += OnDocumentTextChanged;

            // Sets the initial IsEmpty before any handler can subscribe; for apps other than
            // EditorApp.OutlookMail it does nothing and IsEmpty stays false.
            UpdateIsEmpty();
        }

        public Accessible2 Element { get; }

        public UIAutomationClient.IUIAutomationElement Window { get; }

        public EditorInfo EditorInfo { get; }

        public EditorType Type => EditorInfo.Type;

        public EditorApp App => EditorInfo.App;

        public Rectangle Bounds
        {
            get
            {
                AutomationThread.Current.VerifyAccess();
                // The uncorrected rectangle is discarded here; callers that need it call
                // GetCorrectedBounds directly.
                return GetCorrectedBounds(out var _);
            }
        }

        public bool IsAvailable => Element.IsAlive();

        public bool IsVisible
        {
            get
            {
                AutomationThread.Current.VerifyAccess();
                // For IA2_FromWindow editors the visibility of the root window passed to the
                // constructor decides, for others the editor's own window; a zero handle skips the
                // check.
                if (Type == EditorType.IA2_FromWindow)
                {
                    if (_rootHwnd != IntPtr.Zero && !PInvoke.IsWindowVisible((HWND)_rootHwnd))
                    {
                        return false;
                    }
                }
                else
                {
                    if (_hwnd != IntPtr.Zero && !PInvoke.IsWindowVisible((HWND)_hwnd))
                    {
                        return false;
                    }
                }

                // Chrome doesn't add the offscreen state
                if (Type != EditorType.IA2_FromWindow && Element.HasState(AccessibleStates.Offscreen))
                {
                    // The offscreen state is only consulted for editors whose type is not
                    // IA2_FromWindow.
                    return false;
                }

                // Once the window checks pass, visibility comes down to whether the element is
                // still alive.
                return IsAvailable;
            }
        }

        public bool IsFocused => _application.Window.Active;

        public bool IsTypingText { get; private set; }

        public IntPtr Hwnd => _hwnd;

        public Rectangle CaretBounds
        {
            get
            {
                if (Type == EditorType.OutlookMail)
                {
                    // Editor doesn't move much when typing, so we can get the latest caret bounds (NVDA can only tell us the new
                    // bounds after typing a character)
                    return GetCaretBounds();
                }
                // Other editor types return a cached rectangle kept current by WinEventProc; only
                // a read made while the cache is empty queries the document.
                if (_lastCaretBounds.IsEmpty)
                {
                    _lastCaretBounds = GetCaretBounds();
                }
                
                return _lastCaretBounds;
            }
        }

        public bool UsingSystemDpi
        {
            get
            {
                // Example: a system DPI of 96 and a window at 144 give false, which makes
                // GetCorrectedBounds pass IA2_FromWindow bounds through ChromeBoundsCorrector.
                using (new DpiContextBlock(DpiContext.DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE))
                {
                    // We need to use PerMonitorAware so we don't get a virtualized (scaled) dpi for this window. That's not what we want here.
                    var systemDpi = PInvoke.GetDpiForSystem();
                    var windowDpi = PInvoke.GetDpiForWindow((HWND)Hwnd);
                    return windowDpi == systemDpi;
                }
            }
        }

        public override ITextEditorListener Listener => _textEditorListener;

        public event EventHandler DocumentTextChanged;

        public event EventHandler IsEmptyChanged;

        public event EventHandler TextTyping;

        public event EventHandler TextTyped;

        public bool IsEmpty { get; private set; }

        public string DocumentText
        {
            get
            {
                // Throws for editors of type EditorType.OutlookMail, for which CanGetDocumentText
                // is false.
                if (!CanGetDocumentText)
                {
                    throw new NotSupportedException();
                }

                return GetDocumentText();
            }
        }

        public bool CanGetDocumentText => Type != EditorType.OutlookMail;

        /// <summary>
        /// Created on first use, which happens only when an IA2_FromWindow editor is not at the
        /// system DPI; DisposeCore disposes it only if it was created.
        /// </summary>
        private ChromeBoundsCorrector ChromeBoundsCorrector =>
            _chromeBoundsCorrector ?? (_chromeBoundsCorrector = new ChromeBoundsCorrector(_hwnd));

        public void TypeText(string text, bool moveCaretToStart, bool prependSpace)
        {
            // Only typing at the current caret is supported.
            if (moveCaretToStart)
            {
                throw new NotSupportedException();
            }

            // IsTypingText stays true from before TextTyping until just before TextTyped, and the
            // outer finally raises TextTyped even when typing throws.
            IsTypingText = true;
            try
            {
                TextTyping?.Invoke(this, EventArgs.Empty);

                // The caret range is fetched only if the space check or the OutlookMail branch
                // reads it, so plain typing in other editors never asks for it.
                var lazyCaretRange = new Lazy<IA2Range>(() => _application.Document.GetCaretRange(), false);

                try
                {
                    if (prependSpace && lazyCaretRange.Value != null)
                    {
                        using (var previousCharacterRange = lazyCaretRange.Value.Clone())
                        {
                            // Extends the clone one character back so its text is the character
                            // before the caret. Example: with the caret after "hello" that
                            // character is "o", so "world" is typed as " world"; if it is already
                            // a space, nothing is added.
                            previousCharacterRange.MoveStart(-1);
                            if (previousCharacterRange.Text != " ")
                            {
                                text = " " + text;
                            }
                        }
                    }

                    // The OutlookMail branch also needs the caret range, to find the object and
                    // offset where the text is inserted; with no range or no editable text it
                    // falls back to TypeText.
                    if (Type == EditorType.OutlookMail &&
                        lazyCaretRange.Value?.StartObject.AsAccessibleEditableText() is AccessibleEditableText
                            editableText)
                    {
                        // outlook.com does not work using the IA2Document.typeText function, it causes an exception. Using InsertText
                        // instead works but we still need to position the caret
                        editableText.InsertText(lazyCaretRange.Value.StartOffset, text);
                    }
                    else
                    {
                        _document.TypeText(text);
                    }
                }
                finally
                {
                    // Disposes the range only if one was fetched, so the finally never triggers a
                    // fetch of its own.
                    if (lazyCaretRange.IsValueCreated)
                    {
                        lazyCaretRange.Value?.Dispose();
                    }
                }
            }
            finally
            {
                IsTypingText = false;
                TextTyped?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Paste()
        {
            // SendKeys sends Ctrl+V to whichever window has focus and waits until it is processed;
            // it does not target the editor's handle.
            SendKeys.SendWait("^v");
        }

        public Rectangle GetCorrectedBounds(out Rectangle originalBounds)
        {
            AutomationThread.Current.VerifyAccess();

            // The raw bounds are returned through the out parameter so callers can compare them
            // with the corrected rectangle.
            originalBounds = GetOriginalBounds();
            if (Type == EditorType.IA2_FromWindow && !UsingSystemDpi)
            {
                return ChromeBoundsCorrector.CorrectBounds(originalBounds);
            }

            return originalBounds;
        }

        /// <summary>
        /// Joins paragraph texts, skipping empty ones and adding a line break only where a
        /// paragraph lacks its own. Example: the paragraphs "a", "" and "b" plus a line feed give
        /// "a", then Environment.NewLine, then "b" and its line feed.
        /// </summary>
        protected virtual string GetDocumentText()
        {
            var sb = new StringBuilder();
            foreach (var paragraph in _document.Paragraphs)
            {
                // Each paragraph is disposed after its text is read, including the skipped ones.
                using (paragraph)
                {
                    string s = paragraph.Text;
                    if (string.IsNullOrEmpty(s))
                    {
                        continue;
                    }

                    // Paragraph ends in new line, don't need to append a new one
                    if (s.EndsWith("\n") || s.EndsWith("\r"))
                    {
                        sb.Append(s);
                        continue;
                    }

                    sb.AppendLine(s);
                }
            }

            return sb.ToString();
        }

        protected override void DisposeCore()
        {
            // Each handler is detached before its listener is disposed, and the native hooks are
            // removed after that.
            _document.TextChanged -= OnDocumentTextChanged;

            _textEditorListener.PositionChanged -= OnBoundsChanged;
            _textEditorListener.Dispose();

            _windowListener.PositionChanged -= OnBoundsChanged;
            _windowListener.Dispose();

            _winEventHandles.ForEach(x => x.Dispose());
            _winEventHandles.Clear();

            // The callback delegate is passed to DelayGC after unhooking because the native side
            // held a pointer to it.
            WinEventHelper.DelayGC(_winEventProc);

            _chromeBoundsCorrector?.Dispose();

            base.DisposeCore();
        }

        private Rectangle GetOriginalBounds()
        {
            // Starts from the application's whole window rectangle; Intersect trims it in place
            // and yields Rectangle.Empty if the two do not overlap.
            var result = _application.Window.Bounds;

            // The IA2 window rect returns the entire message. When using outlook.com, the editor boundaries are actually much
            // smaller (only within the message view). Find this element and use its bounds.
            if (Type == EditorType.IA2_FromWindow &&
                TryGetClipRectangle(Element, result, out var clipRect))
            {
                result.Intersect(clipRect);
            }

            return result;
        }

        private Rectangle GetCaretBounds()
        {
            // A null caret range or an empty first rectangle falls through to the root window's
            // caret object below.
            using var caretRange = _application.Document.GetCaretRange();
            if (caretRange != null)
            {
                var caretRects = caretRange.GetBoundingRectangles();
                if (caretRects.Length > 0 && !caretRects[0].IsEmpty)
                {
                    // Outlook.com has caret bounds of 1 pixel
                    var result = caretRects[0];

                    // The fallback keeps the caret's position and width and takes only the height
                    // of the previous character, and only when that height is above one pixel. At
                    // offset 0 there is no previous character, so the 1x1 rectangle is returned.
                    if (Type == EditorType.OutlookMail && result.Width == 1 && result.Height == 1 && caretRange.StartOffset > 0)
                    {
                        // Get the rect from the previous character as a fallback
                        var rect = caretRange.StartObject.GetCharacterExtents(caretRange.StartOffset - 1, IA2CoordinateType.IA2_COORDTYPE_SCREEN_RELATIVE);
                        if (rect.Height > 1)
                        {
                            result.Height = rect.Height;
                        }
                    }

                    return result;
                }
            }

            // Workaround for Google Docs: document.selection.createRange().getBoundingClientRect() no longer works
            // properly in Chrome.
            // https://groups.google.com/forum/#!topic/google-docs-api/BRzhbP7W-48
            using (var accessible = ManagedIAccessible2.Accessible.FromWindow(_rootHwnd, PInvoke.OBJID_CARET))
            {
                if (accessible != null)
                {
                    // Polls the caret object up to 100 times with 10 ms pauses. This can block the
                    // calling thread for about one second, plus call time, before Rectangle.Empty
                    // is returned.
                    for (int i = 0; i < 100; i++)
                    {
                        var rect = accessible.GetLocation();
                        if (!rect.IsEmpty)
                        {
                            return rect;
                        }
                        Thread.Sleep(10);
                    }
                }
            }

            return Rectangle.Empty;
        }

        private void WinEventProc(
            Windows.Win32.UI.Accessibility.HWINEVENTHOOK hWinEventHook,
            uint @event,
            Windows.Win32.Foundation.HWND hwnd,
            int idObject,
            int idChild,
            uint dwEventThread,
            uint dwmsEventTime)
        {
            // Exceptions are logged rather than propagated, because this runs as a callback from
            // native code.
            try
            {
                // We only want the caret object-type events
                if (@event == (uint)SYSTEM_EVENT.EVENT_OBJECT_LOCATIONCHANGE &&
                    idObject == PInvoke.OBJID_CARET &&
                    PInvoke.AccessibleObjectFromEvent(hwnd, (uint)idObject, (uint)idChild, out var accObject, out _) == HRESULT.S_OK)
                {
                    // Child id 0 asks for the location of the caret object itself.
                    accObject.accLocation(out var x, out var y, out var width, out var height, 0);

                    var rect = new Rectangle(x, y, width, height);
                    // An empty rectangle leaves the previously cached caret position in place.
                    if (!rect.IsEmpty)
                    {
                        _lastCaretBounds = rect;
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalExceptionHandler.LogError(ex);
            }
        }

        // Tries to figure out the rectangle of text, which for Outlook.com (and possibly others) doesn't match the rect of the IA2 Document object
        private bool TryGetClipRectangle(Accessible2 editor, Rectangle editorBounds, out Rectangle clipRectangle)
        {
            // The cached element is reused while its current rectangle still passes
            // IsValidClipRectangle against the new editor bounds.
            if (_clippingElement != null)
            {
                try
                {
                    var result = _clippingElement.GetLocation();
                    if (IsValidClipRectangle(result, editorBounds))
                    {
                        clipRectangle = result;
                        return true;
                    }
                }
                catch
                {
                    // The clipping element is likely no longer alive
                }

                // Element is no longer good or the rect changed (reply vs reply all) re-calculate it
                _clippingElement = null;
            }

            try
            {
                // Walk up the parents to find the rect of the text. Outlook.com should always be within an
                // IA2_ROLE_DOCUMENT.
                foreach (var ancestor in editor.GetAncestors())
                {
                    var ancestorRect = ancestor.GetLocation();

                    bool isValid = false;
                    // For EditorApp.VSCode only an ancestor with the class project-container is
                    // accepted, whatever its size; other apps use the geometric test.
                    if (EditorInfo.App == EditorApp.VSCode)
                    {
                        //need to accept rects that are smaller than the bounds
                        if (new Accessible2Info(ancestor).HasClass("project-container"))
                        {
                            isValid = true;
                        }
                    }
                    else
                    {
                        isValid = IsValidClipRectangle(ancestorRect, editorBounds);
                    }

                    if (isValid)
                    {
                        _clippingElement = ancestor;
                        clipRectangle = ancestorRect;
                        return true;
                    }

                    // No need to check after document
                    if (ancestor.Role == (int)System.Windows.Forms.AccessibleRole.Document)
                    {
                        // The first Document-role ancestor is still tested before the walk stops,
                        // so the search never climbs above it.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure during the walk is passed to ExceptionHelper.SetEditorName with the
                // editor info, and the method then reports no clip rectangle.
                ExceptionHelper.SetEditorName(ex, _application.EditorInfo);
            }

            clipRectangle = Rectangle.Empty;
            return false;
        }

        private void UpdateIsEmpty()
        {
            // Checks App rather than Type, so IsEmpty is only tracked for EditorApp.OutlookMail
            // and never changes for other apps.
            if (App != EditorApp.OutlookMail)
            {
                return;
            }

            var wasEmpty = IsEmpty;
            // Whitespace-only text counts as empty, and IsEmptyChanged fires only when the value
            // flips.
            var isEmpty = string.IsNullOrWhiteSpace(Element.GetValue());
            if (isEmpty != wasEmpty)
            {
                IsEmpty = isEmpty;
                IsEmptyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        [LogAndIgnoreException]
        private void OnDocumentTextChanged(object sender, TextChangedEventArgs e)
        {
            // IsEmpty is refreshed first so that DocumentTextChanged handlers read the updated
            // value.
            UpdateIsEmpty();
            DocumentTextChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Accepts a rectangle wider and taller than one pixel that overlaps the editor and lies
        /// strictly inside it at the top or bottom. Example: an editor at (0,0,800,600) with a
        /// rectangle at (0,100,800,400) passes because 100 &gt; 0. A rectangle equal to the editor
        /// fails, so an ancestor covering the whole window is never chosen.
        /// </summary>
        private static bool IsValidClipRectangle(Rectangle rect, Rectangle editorBounds) =>
            rect.Width > 1 &&
            rect.Height > 1 &&
            rect.IntersectsWith(editorBounds) &&
            (rect.Top > editorBounds.Top || rect.Bottom < editorBounds.Bottom);
    }
}
