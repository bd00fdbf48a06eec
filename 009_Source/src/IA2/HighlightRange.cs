/*
 * Represents one tag's span of paragraph text as an editable IRange over IAccessible2 text,
 * covering _tagStart through _tagEnd inclusive. Text, bounds, selection state and caret checks all
 * read the paragraph's text chunks between StartOffset and EndOffset. The constructor subscribes
 * to the paragraph's TextChanged event, and the handler shifts both tag offsets through a diff
 * mapping so the range follows edits made before it. DisposeCore removes that handler. Select
 * clears or moves the selection differently for Word and for other editors, then waits briefly for
 * the selection to show.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using AutomationCommon;
using IA2Text.Message;
using IAccessible2Lib;
using ManagedIAccessible2;
using PRITENOTextObjectModel;
using Rectangle = System.Drawing.Rectangle;

namespace IA2Text
{
    /// <summary>
    /// 1つのタグ要素に対応する IRange 実装
    /// </summary>
    internal partial class HighlightRange : IA2Range
    {
        /// <summary>
        /// tagEnd is inclusive. The TextChanged subscription made here keeps this instance
        /// reachable from the paragraph until DisposeCore runs.
        /// </summary>
        internal HighlightRange(IA2Paragraph para, int tagStart, int tagEnd, string tagText)
            : base(para.Accessible, para.Document, false)
        {
            _para = para;
            _para.TextChanged += OnParagraphTextChanged;

            _tagStart = tagStart;
            _tagEnd = tagEnd;
            _tagText = tagText;
        }

        #region Read-Only Properties

        [IA2Operation]
        public override string Text => string.Concat(GetTextChunks());

        [IA2Operation]
        public override bool IsReadOnly => false;

        [IA2Operation]
        public override int StartOffset
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => _tagStart;
        }

        [IA2Operation]
        public override int EndOffset
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => _tagEnd + 1;
        }

        [IA2Operation]
        public override bool IsEmpty => StartOffset == EndOffset;

        [IA2Operation]
        public override bool IsSelected
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => GetTextChunks().All(x => x.IsSelected);
        }

        public override bool CanSetText => Application.EditorInfo.Type == EditorType.MicrosoftWord;

        #endregion

        #region RangeBase

        [IA2Operation]
        public override IRange CreateIgnoredRange()
        {
            return new IgnoredRange(_tagText, StartOffset, _para);
        }

        [IA2Operation]
        public override IA2Paragraph GetParagraph()
        {
            return _para;
        }

        [IA2Operation]
        public override Rectangle[] GetBoundingRectangles()
        {
            return GetTextChunks().SelectMany(x => x.GetBoundingRectangles()).ToArray();
        }

        [IA2Operation]
        public override void Focus()
        {
            _para.Accessible.Select(1 /* SELECTION_FOCUS */, 0);
        }

        [IA2Operation]
        public override bool HasCaret()
        {
            // A negative caret offset means the caret is not in this accessible, and the chunks
            // are not queried.
            if (Accessible.CaretOffset < 0)
                return false;

            return GetTextChunks().Any(x => x.ContainsCaret);
        }

        [IA2Operation]
        public override void Select()
        {
            if (Application.EditorInfo.Type == EditorType.MicrosoftWord)
                SetSelectionRangeForWordPad();
            else
                SetSelectionRangeForLibreOffice();

            // Waits at most 500 ms and ignores the result, so Select can return before the
            // selection is visible.
            SpinWait.SpinUntil(() => IsSelected, 500);
        }

        [IA2Operation]
        public override void SelectEnd()
        {
            // Last throws if the range yields no chunks.
            var lastChunk = GetTextChunks().Last();
            AccessibleText acc = lastChunk.Accessible;
            int endOffset = lastChunk.EndOffsetForSelection;
            // The caret is set repeatedly until it reads back as endOffset or 500 ms pass. The
            // loop is skipped when the caret is already there.
            if (acc.CaretOffset != endOffset)
            {
                SpinWait.SpinUntil(() =>
                {
                    acc.SetCaretOffset(endOffset);
                    return acc.CaretOffset == endOffset;
                }, 500);
            }
        }

        [IA2Operation]
        public override void ScrollIntoView()
        {
            TextChunk firstChunk = GetTextChunks().First();
            // Only the first chunk is scrolled into view.
            firstChunk.Accessible.ScrollSubstringTo(firstChunk.StartOffset,
                firstChunk.EndOffset,
                IA2ScrollType.IA2_SCROLL_TYPE_ANYWHERE);
        }

        [IA2Operation]
        public override void SetText(string value)
        {
            if (!CanSetText)
                throw new NotSupportedException();

            using var acc = Accessible.AsAccessibleEditableText();
            // Replaces the text on the range's own accessible using its StartOffset and EndOffset,
            // not the offsets of each chunk.
            acc.ReplaceText(StartOffset, EndOffset, value);
        }

        #endregion

        #region private members

        private IEnumerable<TextChunk> GetTextChunks()
        {
            return _para.GetTextChunks(StartOffset, EndOffset);
        }

        internal static void DeselectRecursively(AccessibleText acc)
        {
            // Index 0 is removed each time because the remaining selections shift down after every
            // removal.
            while (acc.NSelections > 0)
                acc.RemoveSelection(0);
        }

        private void SetSelectionRangeForLibreOffice()
        {
            // The caret is placed at the end of the last chunk before the selection is added from
            // the start of the first chunk.
            SelectEnd();

            TextChunk firstChunk = GetTextChunks().First();
            firstChunk.Accessible.AddSelection(firstChunk.StartOffsetForSelection, -2);
        }

        private void SetSelectionRangeForWordPad()
        {
            // All existing selections are cleared first so that only the selection added next
            // remains.
            DeselectRecursively(Accessible);

            TextChunk firstChunk = GetTextChunks().First();
            firstChunk.Accessible.AddSelection(firstChunk.StartOffsetForSelection, firstChunk.EndOffsetForSelection);
        }

        #endregion

        #region IDisposable

        protected override void DisposeCore()
        {
            _para.TextChanged -= OnParagraphTextChanged;
            base.DisposeCore();
        }

        #endregion

        #region callbacks

        private void OnParagraphTextChanged(object sender, List<DiffMatchPatch.Diff> diffs)
        {
            var dmp = new DiffMatchPatch.diff_match_patch();
            int offset = CalculateOffset(dmp, diffs);

            // Both ends move by the same amount, so the tag keeps its length.
            _tagStart += offset;
            _tagEnd += offset;
        }

        private int CalculateOffset(DiffMatchPatch.diff_match_patch dmp, List<DiffMatchPatch.Diff> diffs)
        {
            // A diff made of one INSERT means the old text was empty, so there is nothing to map
            // and no shift.
            if (diffs.Count == 1 && diffs[0].operation == DiffMatchPatch.Operation.INSERT)
                return 0;

            int fromLoc = _tagStart;
            // diff_xIndex maps an old-text location to the new text. If 3 characters are deleted
            // before offset 10, toLoc is 7 and the shift is -3.
            int toLoc = dmp.diff_xIndex(diffs, fromLoc, false);

            return (toLoc - fromLoc);
        }

        #endregion

        #region comparison

        public override int CompareEndpoints(RangeEndpoint srcEndPoint, IRange targetRange, RangeEndpoint targetEndPoint)
        {
            // Only HighlightRange targets can be compared. Any other range type throws.
            if (targetRange is HighlightRange)
                return CompareEndpointsImpl(srcEndPoint, (IA2Range)targetRange, targetEndPoint);
            else
                throw new NotSupportedException();
        }

        private int CompareEndpointsImpl(RangeEndpoint srcEndPoint, IA2Range targetRange, RangeEndpoint targetEndPoint)
        {
            // Offsets are compared only when both ranges share the same accessible. Otherwise the
            // accessible order decides the result.
            int result = Document.AccessibleComparer.Compare(Accessible, targetRange.Accessible);
            if (result == 0)
            {
                int startOffset = srcEndPoint == RangeEndpoint.Start ? StartOffset : EndOffset;
                int endOffset = targetEndPoint == RangeEndpoint.Start ? targetRange.StartOffset : targetRange.EndOffset;
                result = startOffset.CompareTo(endOffset);
            }

            return result;
        }

        #endregion
    }
}
