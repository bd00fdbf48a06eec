/*
 * Presents a span of an IAccessible2 paragraph as a live range that keeps its position while the
 * paragraph's text changes. It subscribes to the paragraph's TextChanged event and shifts its
 * stored start and end by the diff-based offset. Most public members delegate to private helpers
 * that split the span into text chunks from the paragraph and act on the first or last chunk's
 * accessible object. Selection and caret moves are polled with SpinWait for up to 500 ms.
 * Disposing unsubscribes and disposes the paragraph only when the constructor flag says this range
 * owns it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using AutomationCommon;
using DiffMatchPatch;
using IAccessible2Lib;
using static MelmeFen.Realtime.DiffMatchPatchExtensions;
using ManagedIAccessible2;
using PRITENOTextObjectModel;

namespace IA2Text
{
    internal class HighlightRange : IA2Range
    {
        /// <summary>
        /// One static instance is shared by every range and is used only for index mapping in
        /// CalculateOffset.
        /// </summary>
        private static readonly diff_match_patch Dmp = new diff_match_patch();
        private readonly IA2Paragraph _para;
        /// <summary>
        /// Both tags change only in OnParagraphTextChanged. _tagEnd is inclusive: tags 4 and 7 give
        /// StartOffset 4 and EndOffset 8, which is four characters.
        /// </summary>
        private int _tagStart;
        private int _tagEnd;
        private readonly string _tagText;
        private readonly bool _disposePara;

        internal HighlightRange(IA2Paragraph para, int tagStart, int tagEnd, string tagText, bool disposePara)
            : base(para.Accessible, para.Document)
        {
            _para = para;
            // The paragraph holds this handler until DisposeCore removes it, so an undisposed
            // range keeps receiving shifts.
            _para.TextChanged += OnParagraphTextChanged;

            _tagStart = tagStart;
            _tagEnd = tagEnd;
            _tagText = tagText;
            _disposePara = disposePara;
        }

        [IA2Operation]
        public override string Text => GetText();

        [IA2Operation]
        public override bool IsReadOnly => GetIsReadOnly();

        [IA2Operation]
        public override int StartOffset => GetStartOffset();

        [IA2Operation]
        public override int EndOffset => GetEndOffset();

        [IA2Operation]
        public override bool IsEmpty => GetIsEmpty();

        [IA2Operation]
        public override bool IsSelected => GetIsSelected();

        public override bool IsLive => true;

        /// <summary>
        /// SetText_ throws NotSupportedException whenever this is false.
        /// </summary>
        public override bool CanSetText => Application.EditorInfo.Type == EditorType.CstEditor;

        [IA2Operation]
        public override IA2Paragraph GetParagraph() => GetParagraph_();

        public override bool TryGetContainingSentence(out IRange sentence)
        {
            int sentenceStart = 0;
            int sentenceEnd = 0;
            if (Application.EditorInfo.Type == EditorType.CstEditor)
            {
                // The lookup starts from the range's own start, so the sentence returned is the
                // one containing that offset.
                string sentenceText = _para.Accessible.GetTextAtOffset(
                    StartOffset,
                    IA2TextBoundaryType.IA2_TEXT_BOUNDARY_SENTENCE,
                    out sentenceStart,
                    out sentenceEnd);

                if (!string.IsNullOrEmpty(sentenceText))
                {
                    // The IAccessible2::GetTextAtOffset() method yields sentence strings including trailing whitespace.
                    // This would cause invalid sentence spans, because the start would be contained by an adjacent
                    // range, while the end is not. As such, we need to trim the string before.
                    string trimmedSentence = sentenceText.TrimEnd(new char[0]);
                    // TrimEnd with an empty array strips whitespace. For "Hi there.  " the lengths
                    // are 11 and 9, so sentenceEnd moves back by 2. The later sentenceEnd - 1
                    // turns the exclusive end into the inclusive tag end the constructor expects,
                    // and false leaves the paragraph undisposed when the sentence range is
                    // disposed.
                    sentenceEnd -= sentenceText.Length - trimmedSentence.Length;

                    // We have the raw result from CST Editor, which may contain ranges that are not in the actual
                    // paragraph text (off-by-one case). We need to adjust the range here.
                    sentence = _para.GetHighlightRange(sentenceStart, sentenceEnd - 1, sentenceText, false);
                    return true;
                }
            }

            sentence = null;
            return false;
        }

        [IA2Operation]
        public override Rectangle[] GetBoundingRectangles() => GetBoundingRectangles_();

        [IA2Operation]
        public override void Focus() => Focus_();

        [IA2Operation]
        public override bool HasCaret() => HasCaret_();

        [IA2Operation]
        public override bool Select() => Select_();

        [IA2Operation]
        public override bool SelectEnd() => SelectEnd_();

        [IA2Operation]
        public override void ScrollIntoView() => ScrollIntoView_();

        [IA2Operation]
        public override void SetText(string value) => SetText_(value);

        protected override bool IsAliveCore()
        {
            // The Firefox check can only turn a live range dead, never the reverse.
            bool isAlive = base.IsAliveCore();
            if (isAlive)
            {
                // HACK: Firefox may leave an empty paragraph behind after deleting an item via right-click "Delete".
                //       If we pretend that is dead, a new range (non-empty again) will be returned.
                if (Application.EditorInfo.App == EditorApp.Firefox && _para.IsEmpty)
                {
                    isAlive = false;
                }
            }

            return isAlive;
        }

        protected override void DisposeCore()
        {
            // Unsubscribing first means no further shifts reach a range that is being torn down.
            _para.TextChanged -= OnParagraphTextChanged;

            if (_disposePara)
            {
                _para.Dispose();
            }

            base.DisposeCore();
        }

        private void OnParagraphTextChanged(object sender, List<Diff> diffs)
        {
            // Start and end move by the same amount, computed from the start, so an edit inside
            // the range keeps the range's length unchanged.
            int offset = CalculateOffset(diffs);
            _tagStart += offset;
            _tagEnd += offset;
        }

        private int CalculateOffset(List<Diff> diffs)
        {
            // A single INSERT diff means the old text was empty, so there is no earlier position
            // to map and the tags stay as they are.
            if (diffs.Count == 1 && diffs[0].operation == Operation.INSERT)
            {
                return 0;
            }

            // For example, inserting "xx " before "abc def" maps start 4 to 7, and both tags then
            // shift by 3.
            int start = _tagStart;

            // We run a X index lookup to find the offset at the start offset, before length changes.
            // The resulting difference is the offset that we need to apply.
            return Dmp.diff_xIndex(diffs, start, false) - start;
        }

        private IEnumerable<TextChunk> GetTextChunks() => _para.GetTextChunks(StartOffset, EndOffset);

        private bool IsEditable() => IsSelected;

        private void SetCaretAtEnd()
        {
            // The caret is moved to the range end first, and then a selection is added on the
            // first chunk only.
            SelectEnd();

            TextChunk first = GetTextChunks().First();
            first.Accessible.AddSelection(first.StartOffsetForSelection, -2);
        }

        private void SelectRange()
        {
            // Existing selections on the start object are removed so that they do not combine with
            // the one added below.
            ClearSelection(StartObject);

            TextChunk first = GetTextChunks().First();
            first.Accessible.AddSelection(first.StartOffsetForSelection, first.EndOffsetForSelection);
        }

        internal static void ClearSelection(AccessibleText acc)
        {
            // Index 0 is removed each time, so the loop ends only when the object reports a
            // falling NSelections count.
            while (acc.NSelections > 0)
            {
                acc.RemoveSelection(0);
            }
        }

        /// <summary>
        /// The text is built from each chunk's string form, joined in order.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private string GetText() => string.Concat(GetTextChunks());

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool GetIsReadOnly() => false;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private int GetStartOffset() => _tagStart;

        /// <summary>
        /// Adds one to turn the inclusive tag end into the exclusive end that callers and
        /// ReplaceText use.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private int GetEndOffset() => _tagEnd + 1;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool GetIsEmpty() => StartOffset == EndOffset;

        /// <summary>
        /// All returns true on an empty chunk sequence, so a range with no chunks reports as
        /// selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool GetIsSelected() => GetTextChunks().All(x => x.IsSelected);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private IA2Paragraph GetParagraph_() => _para;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private Rectangle[] GetBoundingRectangles_() => GetTextChunks().SelectMany(x => x.GetBoundingRectangles()).ToArray();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void Focus_()
        {
            // The WebView of Outlook fails hard if we shift focus on something. This results in it removing a feedback item.
            if (Application.EditorInfo.App == EditorApp.WebView &&
                _para.Accessible.IsFocused())
            {
                return;
            }

            // The value 1 is the MSAA take-focus flag, and it is applied to the whole paragraph
            // rather than to the range.
            const int selflagTakeFocus = 1;
            ((Accessible)_para.Accessible).Select(selflagTakeFocus, 0);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool HasCaret_()
        {
            // A negative caret offset means the start object has no caret, so the chunks are not
            // queried.
            if (StartObject.CaretOffset >= 0)
            {
                return GetTextChunks().Any(x => x.ContainsCaret);
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool Select_()
        {
            if (Application.EditorInfo.Type == EditorType.CstEditor)
            {
                SelectRange();
            }
            else
            {
                SetCaretAtEnd();
            }

            // Returns false if IsSelected has not become true within 500 ms.
            return SpinWait.SpinUntil(() => IsSelected, 500);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool SelectEnd_()
        {
            TextChunk last = GetTextChunks().Last();
            AccessibleText acc = last.Accessible;
            int endOffset = last.EndOffsetForSelection;

            // Returns at once when the caret is already in place, which avoids an extra
            // SetCaretOffset call.
            if (acc.CaretOffset == endOffset)
            {
                return true;
            }

            return SpinWait.SpinUntil(() =>
            {
                // The caret is set again on every spin until the object reports it at the target,
                // or until 500 ms pass.
                acc.SetCaretOffset(endOffset);
                return acc.CaretOffset == endOffset;
            }, 500);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void ScrollIntoView_()
        {
            TextChunk first = GetTextChunks().First();
            // Only the first chunk is scrolled, so a range spanning several chunks may be only
            // partly visible.
            first.Accessible.ScrollSubstringTo(first.StartOffset, first.EndOffset, IA2ScrollType.IA2_SCROLL_TYPE_ANYWHERE);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void SetText_(string value)
        {
            if (!CanSetText)
            {
                throw new NotSupportedException();
            }

            // The editable-text wrapper is disposed right after the replace. The replace uses the
            // exclusive EndOffset, so the character at _tagEnd is included.
            using (var acc = StartObject.AsAccessibleEditableText())
            {
                acc.ReplaceText(StartOffset, EndOffset, value);
            }
        }
    }
}
