/*
 * Wraps a UI Automation text range that belongs to one editor document and exposes its offsets,
 * text, comparisons and moves to automation code. Operations that take another range cast it to
 * UIARange so they can reach its inner COM range. The COM range is held lazily: InnerObject
 * returns the stored range, or asks GetRange once Invalidate has cleared it, and the base GetRange
 * throws. Mutating calls check VerifyMutable first. Start and End are measured against the
 * document's Content range, using either endpoint comparison or GetStartRelativeTo, depending on
 * the application's capability flag. For Word and Excel, a range found outside the document
 * content is disposed and then ThrowIfDisposed is called, while a non-timeout COM failure in
 * IsEmpty queues disposal on the automation worker's dispatcher.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using UIAutomationClient;
using MethodBoundaryAspect.Fody.Attributes;
using PRITENOTextObjectModel;
using AutomationCommon;
using Windows.Win32;

namespace UIAText
{
    public class UIARange : UIAObject, IAutomationRange
    {
        /// <summary>
        /// UI Automation text attribute id for the style id, read by GetStyleId.
        /// </summary>
        private const int StyleIdAttributeId = 40034;

        /// <summary>
        /// Not readonly because Invalidate sets it to null and InnerObject refills it on the next
        /// access.
        /// </summary>
        private IUIAutomationTextRange _range;
        private readonly UIADocument _doc;
        private readonly string _origin;
        /// <summary>
        /// Set while a dispose is queued on the dispatcher so repeated failures do not queue it
        /// twice; DisposeCore clears it.
        /// </summary>
        private bool _pendingDispose;

        internal UIARange(IUIAutomationTextRange range, UIADocument doc, string origin = "",
            bool suppressDispose = false) : base(suppressDispose)
        {
            _range = range;
            _doc = doc;
            _origin = origin;
        }

        public ITaskRunner TaskRunner => AutomationThread.Current;

        [UIAOperation]
        public virtual int Start
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                // The temporary content range is disposed by the using block once the offset has
                // been computed from it.
                using (var range = Document.Content)
                {
                    // When the application reports that endpoint comparison yields a distance, the
                    // comparison itself is the offset. For example, a range starting 12 characters
                    // into the content gives 12.
                    if (CanGetDistanceBetweenEndpoints)
                    {
                        return CompareEndpoints(RangeEndpoint.Start, range, RangeEndpoint.Start);
                    }

                    return InnerObject.GetStartRelativeTo(range.InnerObject, CanGetDistanceBetweenEndpoints);
                }
            }
        }

        [UIAOperation]
        public virtual int End
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                using (var range = Document.Content)
                {
                    if (CanGetDistanceBetweenEndpoints)
                    {
                        // This range's End is compared with the content Start, so the result is
                        // the end offset and not a difference between the two ends.
                        return CompareEndpoints(RangeEndpoint.End, range, RangeEndpoint.Start);
                    }

                    return InnerObject.GetEndRelativeTo(range.InnerObject, CanGetDistanceBetweenEndpoints);
                }
            }
        }

        /// <summary>
        /// These fall back to the live values, and since SupportsCachedEndpoints is false here,
        /// CompareStart never uses them unless a subclass overrides all three.
        /// </summary>
        public virtual int CachedStart => Start;
        public virtual int CachedEnd => End;
        public virtual bool SupportsCachedEndpoints => false;

        [UIAOperation]
        public string Text
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)] get => GetText();
        }

        /// <summary>
        /// Text is limited by the editor info of the application, whereas RawText passes -1.
        /// </summary>
        protected virtual string GetText() => InnerObject.GetText(Application.EditorInfo);

        [UIAOperation]
        public bool IsEmpty
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                // A COM error other than a timeout queues this range for disposal and is rethrown.
                // Timeout errors propagate without disposing anything.
                return SafeGetEmpty();

                [SuppressMessage("ReSharper", "CatchAllClause")]
                bool SafeGetEmpty()
                {
                    try
                    {
                        return InnerObject.IsEmpty();
                    }
                    catch (COMException ex) when (!ComHelper.IsTimeoutException(ex))
                    {
                        QueueDispose();
                        throw;
                    }
                }
            }
        }

        [UIAOperation]
        public bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => InnerObject.IsReadOnly();
        }

        /// <summary>
        /// A range counts as live only when the application is not tracking highlights.
        /// </summary>
        public virtual bool IsLive => !Application.ShouldTrackHighlights;

        [UIAOperation]
        public AutomationStyleId? StyleId
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => GetStyleId();
        }

        [UIAOperation]
        public override UIAApplication Application
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => _doc.Application;
        }

        [UIAOperation]
        public UIADocument Document
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => _doc;
        }

        /// <summary>
        /// This flag chooses how offsets are computed throughout the class: endpoint comparison
        /// read as a distance, or the GetStartRelativeTo/GetEndRelativeTo helpers.
        /// </summary>
        public bool CanGetDistanceBetweenEndpoints => Application.CanGetDistanceBetweenRangeEndpoints;

        internal string RawText => InnerObject.GetText(-1);

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public virtual UIARange GetHighlightRange(int tagStart, int tagEnd, string tagText, bool isVolatile = false)
        {
            // The core step returns null when the tag cannot be located or its text does not
            // match. In that case no HighlightRange is built.
            var range = GetHighlightRangeCore(tagStart, tagEnd, tagText, isVolatile, out int paraStartOffset);
            if (range == null)
            {
                return null;
            }

            return CreateHighlightRange(range, tagStart, tagEnd, tagText, paraStartOffset, isVolatile);
        }

        internal virtual IUIAutomationTextRange GetHighlightRangeCore(int tagStart, int tagEnd, string tagText,
            bool isVolatile, out int paraStartOffset)
        {
            paraStartOffset = 0;
            // Work happens on a clone so that this range's own endpoints stay unchanged.
            var highlightRange = InnerObject.Clone();

            // Collapsing to the start makes every following move count from this range's start.
            highlightRange.Collapse(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);

            if (Application.EditorType == EditorType.PowerPoint)
            {
                // In PowerPoint the endpoint span can exceed the text length. The difference is
                // skipped first. For example, Text length 20 with End - Start 22 gives
                // paraStartOffset 2, and the start moves 2 characters forward.
                var paraText = Text.Length;
                var paraLen = End - Start;
                if (paraText < paraLen)
                {
                    paraStartOffset = paraLen - paraText;
                    highlightRange.MoveStart(paraStartOffset);
                }
            }

            var count = tagStart;
            // Fewer characters moved than requested means tagStart lies beyond the text, so no
            // range is returned.
            if (highlightRange.MoveStart(count) != count)
            {
                return null;
            }

            // tagEnd is inclusive. For example, tagStart 5 and tagEnd 9 extend the end by 5
            // characters.
            count = tagEnd - tagStart + 1;
            if (highlightRange.MoveEnd(count) != count)
            {
                return null;
            }

            // Volatile tags skip the text check. Otherwise a changed document, where the text at
            // those offsets differs from tagText, yields null.
            if (!isVolatile && highlightRange.GetText(Application.EditorInfo) != tagText)
            {
                return null;
            }

            return highlightRange;
        }

        internal virtual HighlightRange CreateHighlightRange(IUIAutomationTextRange range, int tagStart, int tagEnd,
            string tagText, int paraStartOffset, bool isVolatile = false)
        {
            return new HighlightRange(range, Document, tagText, paraStartOffset, isVolatile);
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public virtual void SetText(string newText, Func<string, bool> typeText)
        {
            // The length change sets how far the end must move. For example, old text of 4
            // characters and new text of 7 give len 3, and a shorter new text gives a negative
            // len.
            var oldTextLen = Text?.Length ?? 0;
            var newTextLen = newText?.Length ?? 0;
            var len = newTextLen - oldTextLen;
            var document = Document;
            // The pending task is published on the document while typing runs. The finally block
            // always clears it and completes it, even if typeText throws or returns false.
            var taskCompletionSource = new TaskCompletionSource<object>();
            document.InProgressSetTextOperation = taskCompletionSource.Task;
            try
            {
                // Insert the new text
                if (typeText(newText))
                {
                    // The range may have been disposed during typing. Returning here still runs
                    // the finally block.
                    if (IsDisposed)
                    {
                        return;
                    }

                    // We must move the endpoints based on the editor type
                    switch (Application.EditorType)
                    {
                        case EditorType.Excel:
                        case EditorType.Word:
                            if (len != 0)
                            {
                                // Word and Excel keep the start in place, so only the end is
                                // shifted by the length difference. A negative len shrinks the
                                // range.
                                MoveEndInternal(len); //only end is supposed to be off due to extra formatting mark
                            }

                            break;
                        default:
                            if (InnerObject != null && newTextLen > 0)
                            {
                                // Other editors get the range reset to exactly the inserted text:
                                // it collapses to the start and then extends by the new length.
                                // Empty new text leaves the range untouched.
                                InnerObject.Collapse(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
                                MoveEndInternal(newTextLen);
                            }

                            break;
                    }
                }
            }
            finally
            {
                document.InProgressSetTextOperation = null;
                taskCompletionSource.SetResult(null);
            }
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Collapse(RangeEndpoint direction = RangeEndpoint.Start)
        {
            VerifyMutable();
            // The cast relies on RangeEndpoint having the same numeric values as
            // TextPatternRangeEndpoint.
            InnerObject.Collapse((TextPatternRangeEndpoint)direction);
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void ExpandToEnclosingUnit(TextUnit textUnit)
        {
            VerifyMutable();
            InnerObject.ExpandToEnclosingUnit(textUnit);
        }

        public void ExpandToToParagraph()
        {
            ExpandToEnclosingUnit(Application.ParagraphUnit);
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void ClampToParagraph()
        {
            VerifyMutable();

            // An untracked clone expanded to the paragraph supplies the limit. Only the end is
            // pulled back when it runs past the paragraph end, and the start is never moved.
            using (var paraRange = Clone(track: false))
            {
                paraRange.ExpandToEnclosingUnit(Application.ParagraphUnit);
                if (CompareEnd(paraRange) > 0)
                {
                    MoveEndpointByRange(RangeEndpoint.End, paraRange, RangeEndpoint.End);
                }
            }
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool Compare(UIARange range)
        {
            // The COM call returns an integer boolean, which is converted here.
            return Convert.ToBoolean(InnerObject.Compare(range.InnerObject));
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void ScrollIntoView()
        {
            // Passing 1 asks UI Automation to align the range to the top of the view.
            InnerObject.ScrollIntoView(1);
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Select()
        {
            SelectCore();
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool InRange(UIARange other)
        {
            return InnerObject.InRange(other.InnerObject);
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool Overlaps(UIARange other)
        {
            return InnerObject.Overlaps(other.InnerObject);
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int CompareEndpoints(RangeEndpoint srcEndPoint, IRange targetRange, RangeEndpoint targetEndPoint)
        {
            // The target must be a UIARange, or the cast throws. Start endpoints go through
            // GetRangeForStartComparison so subclasses can substitute the range used for start
            // checks, while end endpoints always use InnerObject.
            var tarRange = (UIARange) targetRange;
            var srcTextRange = (srcEndPoint == RangeEndpoint.Start) ? GetRangeForStartComparison() : InnerObject;
            var tarTextRange = (targetEndPoint == RangeEndpoint.Start)
                ? tarRange.GetRangeForStartComparison()
                : tarRange.InnerObject;
            return srcTextRange.CompareEndpoints((TextPatternRangeEndpoint)srcEndPoint, tarTextRange, (TextPatternRangeEndpoint)targetEndPoint);
        }

        /// <summary>
        /// Compares the range start with this range start.
        /// </summary>
        /// <param name="targetRange">The range with which to compare.</param>
        /// <param name="useCachedEndpoints">
        /// Indicates whether to use cached endpoint values if possible. This parameter is ignored if <see cref="SupportsCachedEndpoints"/> is false.
        /// </param>
        public int CompareStart(UIARange targetRange, bool useCachedEndpoints)
        {
            // Cached values are used only when both ranges support them. Otherwise live endpoints
            // are compared.
            if (useCachedEndpoints && SupportsCachedEndpoints && targetRange.SupportsCachedEndpoints)
            {
                return CachedStart.CompareTo(targetRange.CachedStart);
            }
            else
            {
                return CompareEndpoints(RangeEndpoint.Start, targetRange, RangeEndpoint.Start);
            }
        }

        public int CompareEnd(UIARange targetRange)
        {
            return CompareEndpoints(RangeEndpoint.End, targetRange, RangeEndpoint.End);
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void MoveEndpointByRange(RangeEndpoint endpoint, IRange targetRange, RangeEndpoint targetEndPoint)
        {
            VerifyMutable();
            InnerObject.MoveEndpointByRange((TextPatternRangeEndpoint)endpoint, ((UIARange) targetRange).InnerObject, (TextPatternRangeEndpoint)targetEndPoint);
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int MoveEndpointByUnit(RangeEndpoint endpoint, TextUnit unit, int count)
        {
            VerifyMutable();
            return InnerObject.MoveEndpointByUnit((TextPatternRangeEndpoint)endpoint, unit, count);
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public virtual UIARange GetParagraphRange(string origin = "")
        {
            // For Word and Excel this disposes the range and throws when it no longer lies within
            // the document content.
            VerifyValid();
            var rangeCopy = InnerObject.Clone();
            rangeCopy.ExpandToEnclosingUnit(Application.ParagraphUnit);

            //when a change has occured around the paragraph range, the editor might expand it
            if (Application.EditorType is EditorType.Word or EditorType.Excel)
            {
                // If this range is not inside its own expanded paragraph, the editor may have
                // expanded the paragraph. Validity is checked again, which throws only when the
                // range has left the content; otherwise the expanded paragraph is used.
                if (!InnerObject.InRange(rangeCopy))
                {
                    VerifyValid();
                }
            }

            return Document.CreateParagraphRange(rangeCopy, origin);
        }

        public bool TryGetContainingSentence(out IRange sentence)
        {
            // Sentence lookup is not offered by this class: it always reports false with a null
            // result.
            sentence = null;
            return false;
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public UIARange Clone(string origin = "", bool track = false)
        {
            return CloneCore(origin, track);
        }

        protected virtual UIARange CloneCore(string origin, bool track)
        {
            // The track flag is ignored here. The clone wraps a copy of the COM range with the
            // same document and the given origin.
            return new UIARange(InnerObject.Clone(), _doc, origin);
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int GetStartRelativeToParagraph()
        {
            return GetStartRelativeToParagraphCore();
        }

        protected virtual int GetStartRelativeToParagraphCore()
        {
            // Both branches expand a clone to the paragraph and differ only in how the offset from
            // its start is obtained, as in Start.
            if (CanGetDistanceBetweenEndpoints)
            {
                var paragRange = InnerObject.Clone();
                paragRange.ExpandToEnclosingUnit(Application.ParagraphUnit);
                return InnerObject.CompareEndpoints(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, paragRange,
                    TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
            }
            else
            {
                var paragRange = InnerObject.Clone();
                paragRange.ExpandToEnclosingUnit(Application.ParagraphUnit);
                return InnerObject.GetStartRelativeTo(paragRange, CanGetDistanceBetweenEndpoints);
            }
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int GetStartRelativeTo(UIARange other)
        {
            return InnerObject.GetStartRelativeTo(other.InnerObject, CanGetDistanceBetweenEndpoints);
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int GetEndRelativeTo(UIARange other)
        {
            return InnerObject.GetEndRelativeTo(other.InnerObject, CanGetDistanceBetweenEndpoints);
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Rectangle[] GetBoundingRectangles()
        {
            // Calling GetBoundingRectangles throws an exception when _range is empty in Excel cell
            Rectangle[] boundingRectangles = null;
            // Every exception is swallowed, so callers get an empty array instead of null or an
            // error.
            try
            {
                boundingRectangles = InnerObject.GetBoundingRectanglesEx();
            }
            catch
            {
                // ignored
            }

            return boundingRectangles ?? Array.Empty<Rectangle>();
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Focus()
        {
            FocusCore();
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Update()
        {
            UpdateCore();
        }

        protected virtual void UpdateCore()
        {
        }

        protected virtual void FocusCore()
        {
            // Focus goes to the document window, not to the range itself.
            Document.Window.SetFocus();
        }

        protected virtual void SelectCore()
        {
            InnerObject.Select();
        }

        protected virtual bool IsMutable => true;

        protected void VerifyMutable()
        {
            // IsMutable is true in this class. Subclasses that return false make every mutating
            // call throw InvalidOperationException.
            if (!IsMutable)
            {
                throw new InvalidOperationException();
            }
        }

        protected internal virtual void Invalidate()
        {
            // The next access to InnerObject calls GetRange to obtain a new COM range.
            _range = null;
        }

        protected virtual IUIAutomationTextRange GetRange()
        {
            // Subclasses that invalidate ranges must override this. Otherwise the first use after
            // Invalidate throws.
            throw new NotSupportedException();
        }

        protected virtual IUIAutomationTextRange GetRangeForStartComparison()
        {
            return InnerObject;
        }

        protected virtual AutomationStyleId? GetStyleId()
        {
            // Null is returned when the attribute cannot be read as an integer.
            if (InnerObject.TryGetAttributeValue<int>(StyleIdAttributeId, out int styleId))
            {
                return (AutomationStyleId) styleId;
            }

            return null;
        }

        IApplication IRange.Application => Application;

        IDocument IRange.Document => Document;

        internal virtual IUIAutomationTextRange InnerObject => _range ??= GetRange();

        bool IRange.IsEqual(IRange other)
        {
            // Equality means the COM ranges cover the same span, and the other range must be a
            // UIARange.
            return Compare((UIARange) other);
        }

        bool IRange.InRange(IRange other)
        {
            return InRange((UIARange) other);
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public virtual void MakeEqual(UIARange other)
        {
            VerifyMutable();
            MakeEqualInternal(other);
        }

        /// <summary>
        /// Copies both endpoints of the other range onto this one without the mutability check, for
        /// callers that have already done it.
        /// </summary>
        protected void MakeEqualInternal(UIARange other)
        {
            var start = InnerObject;
            var end = other.InnerObject;
            start.MoveEndpointByRange(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, end, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
            start.MoveEndpointByRange(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, end, TextPatternRangeEndpoint.TextPatternRangeEndpoint_End);
        }

        /// <summary>
        /// The unit defaults to characters.
        /// </summary>
        public int Move(int count)
        {
            return Move(TextUnit.TextUnit_Character, count);
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int Move(TextUnit unit, int count)
        {
            VerifyMutable();
            return MoveInternal(unit, count);
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int MoveStart(int count)
        {
            VerifyMutable();
            return MoveStartInternal(count);
        }

        [UIAOperation]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int MoveEnd(int count)
        {
            VerifyMutable();
            return MoveEndInternal(count);
        }

        protected int MoveInternal(int count)
        {
            return MoveInternal(TextUnit.TextUnit_Character, count);
        }

        protected int MoveInternal(TextUnit unit, int count)
        {
            return InnerObject.Move(unit, count);
        }

        protected int MoveStartInternal(int count)
        {
            // The return value is the number of characters actually moved, which can be less than
            // count at the document boundaries. GetHighlightRangeCore relies on this to detect
            // out-of-range tags.
            return InnerObject.MoveEndpointByUnit(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, TextUnit.TextUnit_Character, count);
        }

        protected int MoveEndInternal(int count)
        {
            return InnerObject.MoveEndpointByUnit(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, TextUnit.TextUnit_Character, count);
        }

        protected override void DisposeCore()
        {
            // Clearing the flag after disposal keeps its state consistent; after that,
            // QueueDispose returns early because IsDisposed is true.
            base.DisposeCore();
            _pendingDispose = false;
        }

        void QueueDispose()
        {
            // A dispose that is already queued, or a range that is already disposed, makes this a
            // no-op.
            if (_pendingDispose || IsDisposed)
            {
                return;
            }

            // The flag is set before dispatching, so failures that occur before the dispatcher
            // runs do not queue more disposals. The cast requires the current automation thread to
            // be a WorkerThread.
            _pendingDispose = true;
            ((WorkerThread) AutomationThread.Current).Dispatcher.BeginInvoke((Action) Dispose);
        }

        void VerifyValid()
        {
            bool Condition1() => Application.EditorType is EditorType.Word;
            bool Condition2() => Application.EditorType is EditorType.Excel;
            // Only Word and Excel ranges are checked. A range that no longer lies inside the
            // document content is disposed, and ThrowIfDisposed is then called so the caller gets
            // an exception.
            if ((Condition1() || Condition2()) && !InRange(Document.Content))
            {
                Dispose();
                ThrowIfDisposed();
            }
        }
    }
}
