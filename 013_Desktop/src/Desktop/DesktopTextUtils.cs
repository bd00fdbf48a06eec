/*
 * Finds sentence boundaries in desktop editors reached through UI Automation ranges (UIARange) or
 * IAccessible2 ranges (IA2Range). It returns native ranges for the containing, first, next or
 * previous sentence, or for the whole span of sentences a selection touches. Each public method
 * switches threads and then picks an implementation by the concrete range type. For
 * EditorType.LibreOffice, IA2 ranges use the accessible text's own sentence boundaries. Every
 * other path reads the paragraph text, segments it off-thread with SentenceUtils or Segmenter, and
 * maps the offsets back to a range. Next and previous find the current sentence again by its
 * offsets on every call, because nothing is cached between calls.
 */
using AutomationCommon;
using GalaSoft.MvvmLight.Threading;
using IA2Text;
using IAccessible2Lib;
using log4net;
using PragmaticSegmenterNet;
using CalnoVex;
using MelmeFen.Realtime;
using MelmeFen.Utils;
using MelmeFen.ViewModels.Tags;
using PRITENOTextObjectModel;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Threading;
using UIAText;
using UIAutomationClient;
using System.Diagnostics.CodeAnalysis;

namespace MelmeFen
{
    /// <summary>
    /// Holds no fields. Every call reads the text from the editor again, so the results reflect the
    /// document as it is when the call is made, and first, next and previous lookups share no
    /// state.
    /// </summary>
    internal class DesktopTextUtils : ITextUtils
    {
        /// <summary>
        /// Resolves the sentence that contains a tag. The automation range's own lookup is tried
        /// first. If it fails, the block text is segmented here and a highlight range is rebuilt
        /// from the resulting offsets. The range source for that rebuild depends on the tag's block
        /// type.
        /// </summary>
        public async Task<IRange> GetContainingSentenceAsync(DocTagViewModel tag)
        {
            // The tag's range is read on the tag's own TextTaskRunner, so this switch has to
            // happen before GetRange is called.
            await ThreadSwitcher.SwitchTo(tag.TextTaskRunner);

            var range = (IAutomationRange)tag.Range.GetRange();
            IRange result = null;
            // This is the fast path. When the range reports a containing sentence, that range is
            // returned and no segmentation happens.
            if (range.TryGetContainingSentence(out result))
            {
                return result;
            }

            //HACK?
            //The API-based approach won't always work.
            //If the sentence end spans over two paragraphs, the algorithm fails.
            //Let's use our algorithm and then extend the result as needed.
            var sentenceInfo = await GetContainingSentenceInfoAsync(tag).WithUIContext();
            // Null means either that no segmented sentence fully contains the tag or that
            // segmentation threw. In both cases the caller gets null instead of an exception.
            if (sentenceInfo == null)
                return null;

            // sentenceInfo.End is already inclusive, because it was stored as sentence end minus
            // one. Every branch below therefore passes it unchanged, while the navigation helpers
            // subtract one themselves.
            var sourceBlock = tag.Block;
            switch (sourceBlock)
            {
                case UIADocumentBlock _:
                    return (sourceBlock as UIADocumentBlock).Range.GetHighlightRange(
                                 sentenceInfo.Start, sentenceInfo.End, sentenceInfo.Text, false);
                case IA2DocumentBlock _:
                    return (sourceBlock as IA2DocumentBlock).Paragraph.GetHighlightRange(
                                  sentenceInfo.Start, sentenceInfo.End, sentenceInfo.Text, false);
                // For a whole-document block, GetContainingSentenceInfoAsync measures offsets
                // against the tag range's paragraph, not against the block. The highlight is
                // therefore built from that paragraph as well.
                case WholeDocumentRange _ :
                    switch (range)
                    {
                        case UIARange uiaRange:
                            return GetHighlightRange(uiaRange, sentenceInfo);
                        case IA2Range ia2Range:
                            return ia2Range.GetParagraph().GetHighlightRange(
                                sentenceInfo.Start, sentenceInfo.End, sentenceInfo.Text, false);
                        default:
                            throw new InvalidOperationException("Unknown range type");
                    }
                default:
                    throw new InvalidOperationException("Unknown block type");
            }
        }

        /// <summary>
        /// Each public entry point switches to the automation thread first and then dispatches on
        /// the concrete range type.
        /// </summary>
        public async Task<GetSentenceResult> GetFirstSentenceAsync(IRange selection)
        {
            await ThreadSwitcher.SwitchTo(AutomationThread.Current);

            switch (selection)
            {
            	case UIARange uiaRange:
            		return await GetFirstSentenceImpl(uiaRange);
                // The guarded EditorType.LibreOffice case must stay above the unguarded IA2Range
                // case, or it could never match. That editor uses the accessible text's native
                // sentence boundaries instead of the segmenter.
                case IA2Range ia2Range when ia2Range.Application.EditorInfo.Type == EditorType.LibreOffice:
                    return GetFirstSentenceInLibreOffice(ia2Range);
                case IA2Range ia2Range:	
                    return await GetFirstSentenceImpl(ia2Range);
                default:
                    throw new InvalidOperationException("Unknown range type");
            }
        }

        /// <summary>
        /// current is cast to the same concrete type as selection. If a UIARange selection is
        /// passed with an IA2Range current, or the other way round, an InvalidCastException is
        /// thrown here.
        /// </summary>
        public async Task<GetSentenceResult> GetNextSentenceAsync(IRange selection, IRange current)
        {
            await ThreadSwitcher.SwitchTo(AutomationThread.Current);

            switch (selection)
            {
            	case UIARange uiaRange:
            		return await GetNextSentenceImpl(uiaRange, (UIARange)current);
                case IA2Range ia2Range when ia2Range.Application.EditorInfo.Type == EditorType.LibreOffice:
                    return GetNextSentenceInLibreOffice(ia2Range, (IA2Range)current);
                case IA2Range ia2Range:
                    return await GetNextSentenceImpl(ia2Range, (IA2Range)current);
                default:
                    throw new InvalidOperationException("Unknown range type");
            }
        }

        /// <summary>
        /// Mirrors GetNextSentenceAsync. Stepping before the first sentence yields null from the
        /// implementations below rather than wrapping around.
        /// </summary>
        public async Task<GetSentenceResult> GetPreviousSentenceAsync(IRange selection, IRange current)
        {
            await ThreadSwitcher.SwitchTo(AutomationThread.Current);

            switch (selection)
            {
                case UIARange uiaRange:
                    return await GetPreviousSentenceImpl(uiaRange, (UIARange)current);
                case IA2Range ia2Range when ia2Range.Application.EditorInfo.Type == EditorType.LibreOffice:
                    return GetPreviousSentenceInLibreOffice(ia2Range, (IA2Range)current);
                case IA2Range ia2Range:
                    return await GetPreviousSentenceImpl(ia2Range, (IA2Range)current);
                default:
                    throw new InvalidOperationException("Unknown range type");
            }
        }

        /// <summary>
        /// Returns a single range that covers every sentence the selection touches, from the first
        /// sentence's start to the last sentence's end. It does not return a collection of ranges.
        /// </summary>
        public async Task<IRange> GetSentencesAsync(IRange selection)
        {
            await ThreadSwitcher.SwitchTo(AutomationThread.Current);

            switch (selection)
            {
                case UIARange uiaRange:
                    return await GetSentencesImpl(uiaRange);
                case IA2Range ia2Range when ia2Range.Application.EditorInfo.Type == EditorType.LibreOffice:
                    return GetSentencesInLibreOffice(ia2Range);
                case IA2Range ia2Range:
                    return await GetSentencesImpl(ia2Range);
                default:
                    throw new InvalidOperationException("Unknown range type");
            }
        }

        /// <summary>
        /// Gathers the block text and the tag's start and end inside it, then walks the segmenter
        /// output to find the first sentence that fully contains the tag. Offsets are
        /// block-relative, except for WholeDocumentRange blocks, where they are relative to the tag
        /// range's paragraph.
        /// </summary>
        private async Task<SentenceInfo> GetContainingSentenceInfoAsync(DocTagViewModel tag)
        {
            string blockText;
            int tagStart;
            int tagEnd;

            await ThreadSwitcher.SwitchTo(tag.TextTaskRunner);

            if (!(tag.Block is WholeDocumentRange))
            {
                // For an ordinary block, tag.StartPos and tag.EndPos are used as they stand, as
                // offsets into the block's current text.
                blockText = await tag.Block.GetCurrentTextAsync();
                tagStart = tag.StartPos;
                tagEnd = tag.EndPos;
            }
            else
            {
                switch (tag.Range.GetRange())
                {
                    case UIARange uiaRange:
                        using (var p = uiaRange.GetParagraphRange())
                        {
                            blockText = p.Text;
                            tagStart = uiaRange.GetStartRelativeTo(p);
                            // Only the start is measured against the paragraph. The end is derived
                            // from the tag's length. For example, a paragraph-relative start of 4
                            // with StartPos 10 and EndPos 15 gives an end of 9.
                            tagEnd = tagStart + tag.EndPos - tag.StartPos;
                        }
                        break;
                    case IA2Range ia2Range:
                        var paragraph = ia2Range.GetParagraph();
                        blockText = paragraph.Text;
                        // The IA2 start offset is taken as is, and the end is again start plus the
                        // tag's length.
                        tagStart = ia2Range.StartOffset;
                        tagEnd = tagStart + tag.EndPos - tag.StartPos;
                        break;
                    default:
                        throw new InvalidOperationException("Unknown range type");
                }
            }

            // Segmentation and the offset walk run on a background thread. The automation objects
            // were only read before this point.
            await ThreadSwitcher.ResumeBackground();
            try
            {
                var sentences = Segmenter.Segment(blockText, Language.English);
                var text = blockText;
                for (int i = 0; i < sentences.Count; i++)
                {
                    // text is the unconsumed tail of blockText, so startOffset is the number of
                    // characters already consumed. Example: for "Hi. Yo there." (13 characters),
                    // the first pass consumes "Hi." at 0..3. The tail is then " Yo there." (10
                    // characters), so startOffset is 3 and "Yo there." is found at 3+1 = 4, ending
                    // at 13.
                    var startOffset = blockText.Length - text.Length;
                    var s = sentences[i];
                    // IndexOf searches only the remaining tail. A sentence that repeats earlier
                    // text therefore resolves to its next occurrence, not to the earlier copy.
                    var sentenceStart = startOffset + text.IndexOf(s);
                    var sentenceEnd = sentenceStart + s.Length;
                    // The tag must lie wholly inside one sentence. With a sentence at 4..13, a tag
                    // at 5..7 matches. A tag at 2..6, which crosses the boundary, matches no
                    // sentence, and the loop ends with null.
                    if (tagStart >= sentenceStart && tagEnd <= sentenceEnd)
                    {
                        // The stored end is inclusive: 13 becomes 12. The callers in
                        // GetContainingSentenceAsync rely on this.
                        return new SentenceInfo(s, sentenceStart, sentenceEnd - 1);
                    }
                    // Drops everything up to the end of this sentence, so the next IndexOf starts
                    // after it.
                    text = text.Substring(sentenceEnd - startOffset);
                }
            }
            catch (Exception ex)
            {
                // Any failure in segmentation or in the offset walk is logged and falls through to
                // the null return.
                GlobalExceptionHandler.LogError(ex);
            }

            return null;
        }

        /// <summary>
        /// Uses one of two strategies, chosen by SupportsMultiParaSelection. One works on a clone
        /// widened to whole paragraphs. The other, the legacy path, clamps the selection to a
        /// single paragraph and trims any list marker first.
        /// </summary>
        private async Task<GetSentenceResult> GetFirstSentenceImpl(UIARange selection)
        {
            if (selection.Application.SupportsMultiParaSelection)
            {
                // The selection is cloned, so only the copy grows to paragraph bounds. The finally
                // block disposes the clone on every exit.
                var expandedSelection = selection.Clone();
                try
                {
                    //Point expandedSelection to the whole block
                    ExpandToParagraphs(expandedSelection);

                    string expandedSelectedText = expandedSelection.Text;
                    // Both selection endpoints are measured from the expanded start, so they index
                    // directly into expandedSelectedText.
                    var selectionStart = selection.GetStartRelativeTo(expandedSelection);
                    var selectionEnd = selection.GetEndRelativeTo(expandedSelection);

                    try
                    {
                        // ToArray runs inside Task.Run, so the lazy sentence enumeration is
                        // evaluated off the automation thread before the result is awaited through
                        // WithUIContext.
                        var sentences = await Task.Run(() => GetSentencesInSelection(expandedSelectedText, selectionStart, selectionEnd).ToArray()).WithUIContext();
                        // If no sentence is found, indexing [0] throws IndexOutOfRangeException.
                        // The catch below logs it and the method returns null.
                        var sentence = sentences[0];
                        // GetSubrange takes an exclusive end, so sentence.End is passed as is. The
                        // GetHighlightRange calls elsewhere pass End - 1 instead.
                        var firstRange = GetSubrange(expandedSelection, sentence.Start, sentence.End);
                        bool supportsNavigation = SupportsNavigation(selection.Application.EditorInfo);

                        return new GetSentenceResult(
                            sentence: firstRange,
                            sentenceIndex: 0,
                            sentenceCount: supportsNavigation ? sentences.Length : 0);
                    }
                    catch (Exception ex)
                    {
                        GlobalExceptionHandler.LogError(ex);
                    }
                }
                finally
                {
                    expandedSelection?.Dispose();
                }
            }
            else
            {
                //Legacy approach
                string paraText;

                // ClampToParagraph is called on the caller's selection itself before the paragraph
                // range and the relative offsets are taken.
                selection.ClampToParagraph();
                var expandedSelection = selection.GetParagraphRange();
                try
                {
                    int skippedLength;
                    // For list paragraphs, GetParagraphText strips the marker. The stripped length
                    // is handed to GetSentencesInSelection together with the trimmed text.
                    GetParagraphText(expandedSelection, out paraText, out skippedLength);
                    var selectionStart = selection.GetStartRelativeTo(expandedSelection);
                    var selectionEnd = selection.GetEndRelativeTo(expandedSelection);

                    try
                    {
                        var sentences = await Task.Run(() => GetSentencesInSelection(paraText, selectionStart, selectionEnd, skippedLength).ToArray()).WithUIContext();
                        var sentence = sentences[0];
                        // GetHighlightRange may return null. In that case no result is built and
                        // the method returns null.
                        var firstRange = expandedSelection.GetHighlightRange(sentence.Start, sentence.End - 1, sentence.Text);
                        if (firstRange != null)
                        {
                            //Workaround for Notepad++ and similar editors with unreliable up/down char nav
                            bool supportsNavigation = SupportsNavigation(selection.Application.EditorInfo);

                            return new GetSentenceResult(
                                sentence: firstRange,
                                sentenceIndex: 0,
                                sentenceCount: supportsNavigation ? sentences.Length : 0);
                        }
                    }
                    catch (Exception ex)
                    {
                        GlobalExceptionHandler.LogError(ex);
                    }
                }
                finally
                {
                    expandedSelection?.Dispose();
                }
            }

            return null;
        }
        /// <summary>
        /// TryGetCharacterOffsets converts the selection's offsets into paragraph character
        /// offsets. If the conversion fails, the method returns null before any segmentation.
        /// </summary>
        private async Task<GetSentenceResult> GetFirstSentenceImpl(IA2Range selection)
        {
            selection.ClampToParagraph();
            var paragraph = selection.GetParagraph();
            string paraText = paragraph.Text;
            int selectionStart = 0, selectionEnd = 0;
            if (!paragraph.TryGetCharacterOffsets(selection.StartOffset, selection.EndOffset, out selectionStart, out selectionEnd))
            {
                return null;
            }
            try
            {
                var sentences = await Task.Run(() => GetSentencesInSelection(paraText, selectionStart, selectionEnd).ToArray()).WithUIContext();
                var sentence = sentences[0];
                var highlightRange = paragraph.GetHighlightRange(sentence.Start, sentence.End - 1, sentence.Text);
                if (highlightRange != null)
                {
                    // Unlike the UIA path, this path reports the full sentence count without
                    // consulting SupportsNavigation.
                    return new GetSentenceResult(
                        sentence: highlightRange,
                        sentenceIndex: 0,
                        sentenceCount: sentences.Length);
                }
            }
            catch (Exception ex)
            {
                GlobalExceptionHandler.LogError(ex);
                paragraph.Dispose();
            }
            return null;
        }

        /// <summary>
        /// Gets the first sentence in the selection's containing paragraph.
        /// Returns null if the sentence couldn't be extracted.
        /// </summary>
        private GetSentenceResult GetFirstSentenceInLibreOffice(IA2Range selection)
        {
            // The sentence used is the one at the clamped selection's start offset, with its
            // whitespace trimmed. The count is that sentence plus every sentence
            // GetSentencesAfterOffset yields after its start within the clamped range.
            selection.ClampToParagraph();
            var firstSentence = FindFirstSentence(selection);
            if (firstSentence != null)
            {
                var sentences = GetSentencesAfterOffset(selection, firstSentence.Start).ToArray();
                return new GetSentenceResult(
                    sentence: selection.GetParagraph().GetHighlightRange(firstSentence.Start, firstSentence.End - 1, firstSentence.Text),
                    sentenceIndex: 0,
                    sentenceCount: 1 + sentences.Length);
            }

            return null;
        }

        /// <summary>
        /// Recomputes the sentences in the selection, finds where current sits among them, and
        /// returns the one after it together with its index and the total count.
        /// </summary>
        private async Task<GetSentenceResult> GetNextSentenceImpl(UIARange selection, UIARange current)
        {
            //HACK optimize?
            selection.Document.Update();

            // Document.Update is called before any offsets are measured, so the sentences here and
            // current's offsets come from the same read of the document.
            if (selection.Application.SupportsMultiParaSelection)
            {
                //Point expandedSelection to the whole block
                var expandedSelection = selection.Clone();
                try
                {
                    ExpandToParagraphs(expandedSelection);

                    string expandedSelectedText = expandedSelection.Text;
                    var selectionStart = selection.GetStartRelativeTo(expandedSelection);
                    var selectionEnd = selection.GetEndRelativeTo(expandedSelection);

                    // current is measured against the same expanded range as the selection, which
                    // makes its offsets comparable with the sentence offsets.
                    var currentStart = current.GetStartRelativeTo(expandedSelection);
                    var currentEnd = current.GetEndRelativeTo(expandedSelection);

                    try
                    {
                        var sentences = await Task.Run(() => GetSentencesInSelection(expandedSelectedText, selectionStart, selectionEnd).ToArray()).WithUIContext();

                        // When current is the last sentence, nextIndex equals sentences.Length.
                        // The indexing then throws, the catch logs it, and the method returns
                        // null, which is how the end of the selection shows up.
                        int nextIndex = SentenceUtils.FindIndexOfSentence(sentences, currentStart, currentEnd) + 1;
                        var sentence = sentences[nextIndex];
                        return new GetSentenceResult(
                            sentence: GetSubrange(expandedSelection, sentence.Start, sentence.End),
                            sentenceIndex: nextIndex,
                            sentenceCount: sentences.Length);
                    }
                    catch (Exception ex)
                    {
                        GlobalExceptionHandler.LogError(ex);
                    }

                }
                finally
                {
                    expandedSelection?.Dispose();
                }
            }
            else
            {
                //Legacy approach
                string paraText;

                selection.ClampToParagraph();
                var expandedSelection = selection.GetParagraphRange();
                try
                {
                    int skippedLength;
                    GetParagraphText(expandedSelection, out paraText, out skippedLength);
                    var selectionStart = selection.GetStartRelativeTo(expandedSelection);
                    var selectionEnd = selection.GetEndRelativeTo(expandedSelection);

                    // FindIndexOfSentence receives current's start first and its end second,
                    // matching the argument order used in the multi-paragraph branch.
                    var currentEnd = current.GetStartRelativeTo(expandedSelection);
                    var currentStart = current.GetEndRelativeTo(expandedSelection);

                    try
                    {
                        var sentences = await Task.Run(() => GetSentencesInSelection(paraText, selectionStart, selectionEnd, skippedLength).ToArray()).WithUIContext();
                        int index = SentenceUtils.FindIndexOfSentence(sentences, currentEnd, currentStart) + 1;
                        var sentence = sentences[index];
                        var nextRange = expandedSelection.GetHighlightRange(sentence.Start, sentence.End - 1, sentence.Text);
                        if (nextRange != null)
                        {
                            return new GetSentenceResult(nextRange, index, sentences.Length);
                        }
                    }
                    catch (Exception ex)
                    {
                        GlobalExceptionHandler.LogError(ex);
                    }
                }
                finally
                {
                    expandedSelection?.Dispose();
                }
            }

            return null;
        }
        /// <summary>
        /// Both the selection and current must map to paragraph character offsets. If either
        /// conversion fails, the method returns null.
        /// </summary>
        private async Task<GetSentenceResult> GetNextSentenceImpl(IA2Range selection, IA2Range current)
        {
            selection.ClampToParagraph();
            var paragraph = selection.GetParagraph();
            string paraText = paragraph.Text;
            int selectionStart = 0, selectionEnd = 0, currentStart = 0, currentEnd = 0;
            if (!paragraph.TryGetCharacterOffsets(selection.StartOffset, selection.EndOffset, out selectionStart, out selectionEnd) ||
                !paragraph.TryGetCharacterOffsets(current.StartOffset, current.EndOffset, out currentStart, out currentEnd))
            {
                return null;
            }
            try
            {
                var sentences = await Task.Run(() => GetSentencesInSelection(paraText, selectionStart, selectionEnd).ToArray()).WithUIContext();
                // If current is the last sentence, index Length is out of range. The exception is
                // logged and the method returns null.
                int nextIndex = SentenceUtils.FindIndexOfSentence(sentences, currentStart, currentEnd) + 1;
                var sentence = sentences[nextIndex];
                var highlightRange = paragraph.GetHighlightRange(sentence.Start, sentence.End - 1, sentence.Text);
                if (highlightRange != null)
                {
                    return new GetSentenceResult(
                        sentence: highlightRange,
                        sentenceIndex: nextIndex,
                        sentenceCount: sentences.Length);
                }
            }
            catch (Exception ex)
            {
                GlobalExceptionHandler.LogError(ex);
                paragraph.Dispose();
            }
            return null;
        }

        /// <summary>
        /// Gets the sentence after the current one in the selection's containing paragraph.
        /// Returns null if there is no such sentence.
        /// </summary>
        private GetSentenceResult GetNextSentenceInLibreOffice(IA2Range selection, IA2Range current)
        {
            selection.ClampToParagraph();

            int sentenceStart = 0, sentenceEnd = 0;
            // GetTextAfterOffset from current's start returns the sentence that follows current,
            // together with that sentence's start and exclusive end.
            string text = selection.StartObject.GetTextAfterOffset(current.StartOffset, IA2TextBoundaryType.IA2_TEXT_BOUNDARY_SENTENCE, out sentenceStart, out sentenceEnd);
            if (!string.IsNullOrEmpty(text))
            {
                // Both counts are taken relative to the new sentence's start. The number of
                // sentences before it is therefore its index.
                var sentencesBefore = GetSentencesBeforeOffset(selection, sentenceStart).ToArray();
                var sentencesAfter = GetSentencesAfterOffset(selection, sentenceStart).ToArray();
                //HACK this one is hacky: we don't have the trailing trim gap in the range
                string nextText = text.TrimEnd();
                // Pulls the end back by the trimmed whitespace. Example: a 13-character "Second
                // one.  " at 27..40 trims to 11 characters, so the end becomes 38 and the
                // inclusive highlight end becomes 37.
                sentenceEnd -= (text.Length - nextText.Length);
                return new GetSentenceResult(
                    sentence: selection.GetParagraph().GetHighlightRange(sentenceStart, sentenceEnd - 1, nextText),
                    sentenceIndex: sentencesBefore.Length,
                    //+1 for the current sentence
                    sentenceCount: sentencesBefore.Length + 1 + sentencesAfter.Length);
            }

            return null;
        }

        /// <summary>
        /// Same flow as GetNextSentenceImpl, but steps one sentence backward from current.
        /// </summary>
        private async Task<GetSentenceResult> GetPreviousSentenceImpl(UIARange selection, UIARange current)
        {
            //HACK optimize?
            selection.Document.Update();

            if (selection.Application.SupportsMultiParaSelection)
            {
                //Point expandedSelection to the whole block
                var expandedSelection = selection.Clone();
                try
                {
                    ExpandToParagraphs(expandedSelection);

                    string expandedSelectedText = expandedSelection.Text;
                    var selectionStart = selection.GetStartRelativeTo(expandedSelection);
                    var selectionEnd = selection.GetEndRelativeTo(expandedSelection);

                    var currentStart = current.GetStartRelativeTo(expandedSelection);
                    var currentEnd = current.GetEndRelativeTo(expandedSelection);

                    try
                    {
                        var sentences = await Task.Run(() => GetSentencesInSelection(expandedSelectedText, selectionStart, selectionEnd).ToArray()).WithUIContext();

                        // When current is the first sentence, prevIndex is -1. The indexing
                        // throws, the exception is logged, and the method returns null.
                        int prevIndex = SentenceUtils.FindIndexOfSentence(sentences, currentStart, currentEnd) - 1;
                        var sentence = sentences[prevIndex];
                        return new GetSentenceResult(
                            sentence: GetSubrange(expandedSelection, sentence.Start, sentence.End),
                            sentenceIndex: prevIndex,
                            sentenceCount: sentences.Length);
                    }
                    catch (Exception ex)
                    {
                        GlobalExceptionHandler.LogError(ex);
                    }

                }
                finally
                {
                    expandedSelection?.Dispose();
                }
            }
            else
            {
                //Legacy approach
                string paraText;

                selection.ClampToParagraph();
                var expandedSelection = selection.GetParagraphRange();
                try
                {
                    int skippedLength;
                    GetParagraphText(expandedSelection, out paraText, out skippedLength);
                    var selectionStart = selection.GetStartRelativeTo(expandedSelection);
                    var selectionEnd = selection.GetEndRelativeTo(expandedSelection);

                    var currentEnd = current.GetStartRelativeTo(expandedSelection);
                    var currentStart = current.GetEndRelativeTo(expandedSelection);

                    try
                    {
                        var sentences = await Task.Run(() => GetSentencesInSelection(paraText, selectionStart, selectionEnd, skippedLength).ToArray()).WithUIContext();
                        // The index is one less than current's, and -1 ends in the catch below
                        // with a null result.
                        int index = SentenceUtils.FindIndexOfSentence(sentences, currentEnd, currentStart) - 1;
                        var sentence = sentences[index];
                        var nextRange = expandedSelection.GetHighlightRange(sentence.Start, sentence.End - 1, sentence.Text);
                        if (nextRange != null)
                        {
                            return new GetSentenceResult(nextRange, index, sentences.Length);
                        }
                    }
                    catch (Exception ex)
                    {
                        GlobalExceptionHandler.LogError(ex);
                    }
                }
                finally
                {
                    expandedSelection?.Dispose();
                }
            }

            return null;
        }

        private async Task<GetSentenceResult> GetPreviousSentenceImpl(IA2Range selection, IA2Range current)
        {
            selection.ClampToParagraph();
            var paragraph = selection.GetParagraph();
            string paraText = paragraph.Text;
            int selectionStart = 0, selectionEnd = 0, currentStart = 0, currentEnd = 0;
            if (!paragraph.TryGetCharacterOffsets(selection.StartOffset, selection.EndOffset, out selectionStart, out selectionEnd) ||
                !paragraph.TryGetCharacterOffsets(current.StartOffset, current.EndOffset, out currentStart, out currentEnd))
            {
                return null;
            }
            try
            {
                var sentences = await Task.Run(() => GetSentencesInSelection(paraText, selectionStart, selectionEnd).ToArray()).WithUIContext();
                // Stepping back from index 0 gives -1. The exception is logged and the method
                // returns null.
                int prevIndex = SentenceUtils.FindIndexOfSentence(sentences, currentStart, currentEnd) - 1;
                var sentence = sentences[prevIndex];
                var highlightRange = paragraph.GetHighlightRange(sentence.Start, sentence.End - 1, sentence.Text);
                if (highlightRange != null)
                {
                    return new GetSentenceResult(
                        sentence: highlightRange,
                        sentenceIndex: prevIndex,
                        sentenceCount: sentences.Length);
                }
            }
            catch (Exception ex)
            {
                GlobalExceptionHandler.LogError(ex);
                paragraph.Dispose();
            }
            return null;
        }

        private GetSentenceResult GetPreviousSentenceInLibreOffice(IA2Range selection, IA2Range current)
        {
            selection.ClampToParagraph();

            int sentenceStart = 0, sentenceEnd = 0;
            // GetTextBeforeOffset from current's start returns the sentence just before current,
            // with its start and exclusive end.
            string text = selection.StartObject.GetTextBeforeOffset(current.StartOffset, IA2TextBoundaryType.IA2_TEXT_BOUNDARY_SENTENCE, out sentenceStart, out sentenceEnd);
            if (!string.IsNullOrEmpty(text))
            {
                // As in GetNextSentenceInLibreOffice, the index is the number of sentences before
                // the found sentence's start, and the total adds one for the sentence itself.
                var sentencesBefore = GetSentencesBeforeOffset(selection, sentenceStart).ToArray();
                var sentencesAfter = GetSentencesAfterOffset(selection, sentenceStart).ToArray();
                //HACK this one is hacky: we don't have the trailing trim gap in the range
                var trimmedText = text.TrimEnd();
                sentenceEnd -= (text.Length - trimmedText.Length);
                return new GetSentenceResult(
                    sentence: selection.GetParagraph().GetHighlightRange(sentenceStart, sentenceEnd - 1, trimmedText),
                    sentenceIndex: sentencesBefore.Length,
                    //+1 for the current sentence
                    sentenceCount: sentencesBefore.Length + 1 + sentencesAfter.Length);
            }

            return null;
        }

        /// <summary>
        /// Builds one range from the first sentence's start to the last sentence's end, using the
        /// same two strategies as GetFirstSentenceImpl.
        /// </summary>
        private async Task<IRange> GetSentencesImpl(UIARange selection)
        {
            if (selection.Application.SupportsMultiParaSelection)
            {
                //Point expandedSelection to the whole block
                var expandedSelection = selection.Clone();
                try
                {
                    ExpandToParagraphs(expandedSelection);

                    string expandedSelectedText = expandedSelection.Text;
                    var selectionStart = selection.GetStartRelativeTo(expandedSelection);
                    var selectionEnd = selection.GetEndRelativeTo(expandedSelection);

                    try
                    {
                        var sentences = await Task.Run(() => GetSentencesInSelection(expandedSelectedText, selectionStart, selectionEnd).ToArray()).WithUIContext();
                        // When no sentences are found, this branch returns no range and falls
                        // through to null.
                        if (sentences.Length > 0)
                        {
                            //Return a subrange of the expandedSelection
                            return GetSubrange(expandedSelection, sentences.First().Start, sentences.Last().End);
                        }
                    }
                    catch (Exception ex)
                    {
                        GlobalExceptionHandler.LogError(ex);
                    }
                }
                finally
                {
                    expandedSelection?.Dispose();
                }
            }
            else
            {
                //Legacy approach
                string paraText;

                selection.ClampToParagraph();
                var expandedSelection = selection.GetParagraphRange();
                try
                {
                    int skippedLength;
                    GetParagraphText(expandedSelection, out paraText, out skippedLength);
                    var selectionStart = selection.GetStartRelativeTo(expandedSelection);
                    var selectionEnd = selection.GetEndRelativeTo(expandedSelection);

                    try
                    {
                        var sentences = await Task.Run(() => GetSentencesInSelection(paraText, selectionStart, selectionEnd, skippedLength).ToArray()).WithUIContext();
                        // On an empty result, First() throws InvalidOperationException. The catch
                        // logs it and the method returns null. The last sentence's exclusive end
                        // becomes inclusive through the - 1.
                        return expandedSelection.GetHighlightRange(sentences.First().Start, sentences.Last().End - 1, null);
                    }

                    catch (Exception ex)
                    {
                        GlobalExceptionHandler.LogError(ex);
                    }
                }
                finally
                {
                    expandedSelection?.Dispose();
                }
            }

            return null;
        }
        private async Task<IRange> GetSentencesImpl(IA2Range selection)
        {
            selection.ClampToParagraph();
            var paragraph = selection.GetParagraph();
            string paraText = paragraph.Text;
            int selectionStart = 0, selectionEnd = 0;
            if (!paragraph.TryGetCharacterOffsets(selection.StartOffset, selection.EndOffset, out selectionStart, out selectionEnd))
            {
                return null;
            }
            try
            {
                var sentences = await Task.Run(() => GetSentencesInSelection(paraText, selectionStart, selectionEnd).ToArray()).WithUIContext();
                // If the offset conversion above succeeded but no sentences are found, First()
                // throws. The exception is logged and the method returns null.
                return paragraph.GetHighlightRange(sentences.First().Start, sentences.Last().End - 1, null, false);
            }
            catch (Exception ex)
            {
                GlobalExceptionHandler.LogError(ex);
                paragraph.Dispose();
            }
            return null;
        }

        /// <summary>
        /// Gets a native range covering all the sentences between the first and the last one in the selection's containing paragraph.
        /// </summary>
        private IRange GetSentencesInLibreOffice(IA2Range selection)
        {
            selection.ClampToParagraph();

            // The first sentence is taken at the clamped start and the last at the clamped end. A
            // range is built only if both exist and the first starts before the last ends.
            var firstSentence = FindFirstSentence(selection);
            var lastSentence = FindLastSentence(selection);
            if (firstSentence != null && lastSentence != null && firstSentence.Start < lastSentence.End)
            {
                var paragraph = selection.GetParagraph();
                try
                {
                    return paragraph.GetHighlightRange(firstSentence.Start, lastSentence.End - 1, null);
                }
                catch (Exception ex)
                {
                    GlobalExceptionHandler.LogError(ex);
                    paragraph.Dispose();
                }
            }
            return null;
        }

        /// <summary>
        /// Produces the paragraph text to segment and the number of leading characters dropped from
        /// it. Only list paragraphs in Word or Notepad++ UIA ranges are trimmed; everything else
        /// returns the raw text with skippedLength 0.
        /// </summary>
        private void GetParagraphText(IRange para, out string trimmedText, out int skippedLength)
        {
            if (para is UIARange uiaRange)
            {
                var app = uiaRange.Application;

                //For bullet lists, the paragraph mark returns `6.	My test bullet` as the text, which will mess with IA2 offsets.
                //Trim the list numbering/bullet, save the trimmed length
                switch (app.EditorType)
                {
                    case EditorType.Word:
                        {
                            var styleId = uiaRange.StyleId;
                            if (styleId.HasValue && (styleId == AutomationStyleId.BulletedList || styleId == AutomationStyleId.NumberedList))
                            {
                                //Long messy stuff to circumvent https://docs.microsoft.com/en-us/dotnet/api/system.windows.automation.text.textpattern.documentrange#remarks
                                var text = uiaRange.Text ?? string.Empty;
                                // Trimming is attempted only when the reported text is longer than
                                // the range's own Start..End span.
                                int rangeLength = uiaRange.End - uiaRange.Start;
                                if (text.Length > rangeLength)
                                {
                                    using (var shorterRange = uiaRange.Clone())
                                    {
                                        // The marker is treated as the first format run. The
                                        // clone's start moves forward by one TextUnit_Format, and
                                        // skippedLength is how far it moved from the original
                                        // start.
                                        shorterRange.MoveEndpointByUnit(RangeEndpoint.Start, TextUnit.TextUnit_Format, 1);
                                        trimmedText = shorterRange.Text;
                                        skippedLength = shorterRange.GetStartRelativeTo(uiaRange);
                                    }
                                    return;
                                }
                            }
                            break;
                        }
                    case EditorType.NotepadPP:
                        {
                            var styleId = uiaRange.StyleId;
                            if (styleId.HasValue)
                            {
                                switch (styleId)
                                {
                                    case AutomationStyleId.BulletedList:
                                    {
                                        var paraText = para.Text ?? string.Empty;
                                        // Removes every lazy match of any text followed by "
                                        // Bullet ". For example, "X Bullet Hello" becomes "Hello",
                                        // so skippedLength is 9.
                                        trimmedText = Regex.Replace(paraText, ".+? Bullet ", string.Empty);
                                        skippedLength = paraText.Length - trimmedText.Length;
                                        return;
                                    }
                                    case AutomationStyleId.NumberedList:
                                    {
                                        var paraText = para.Text ?? string.Empty;
                                        //We can handle 99. at most
                                        trimmedText = Regex.Replace(paraText, @"^\d{1,2}\. ", string.Empty);
                                        skippedLength = paraText.Length - trimmedText.Length;
                                        return;
                                    }
                                }
                            }
                            break;
                        }
                }
            }

            // This default is reached by non-UIA ranges, other editors, non-list styles, and Word
            // lists whose text is not longer than the range.
            trimmedText = para.Text;
            skippedLength = 0;
        }

        /// <summary>
        /// Forwards directly to SentenceUtils.GetSentencesInRange. skippedLength defaults to 0 for
        /// the paths that do no marker trimming.
        /// </summary>
        private IEnumerable<SentenceInfo> GetSentencesInSelection(string text, int selectionStart, int selectionEnd, int skippedLength = 0)
        {
            return SentenceUtils.GetSentencesInRange(text, selectionStart, selectionEnd, skippedLength);
        }

        /// <summary>
        /// Lazily walks backward sentence by sentence from offset. Each step asks for the sentence
        /// before the previous sentence's start. Nothing is read until the result is enumerated, as
        /// the ToArray calls do.
        /// </summary>
        private IEnumerable<SentenceInfo> GetSentencesBeforeOffset(IA2Range range, int offset)
        {
            int rangeStart = range.StartOffset;
            int rangeEnd = range.EndOffset;
            string text;
            int nextStart = 0;
            // The 1000-iteration cap bounds the walk even if the accessible text keeps returning
            // sentences.
            for (int i = 0; i < 1000; i++)
            {
                int nextEnd = 0;
                text = range.StartObject.GetTextBeforeOffset(offset, IA2TextBoundaryType.IA2_TEXT_BOUNDARY_SENTENCE, out nextStart, out nextEnd);
                // The walk stops on empty text, on -1 offsets, or once a sentence lies entirely
                // outside the range's StartOffset..EndOffset window.
                if (string.IsNullOrEmpty(text) || nextStart == -1 || nextEnd == -1 || nextEnd <= rangeStart || nextStart >= rangeEnd)
                {
                    break;
                }
                yield return new SentenceInfo(text, nextStart, nextEnd);
                offset = nextStart;
            }
        }

        /// <summary>
        /// Same as GetSentencesBeforeOffset but walks forward. Passing a sentence's start to
        /// GetTextAfterOffset yields the sentence after it, so the sentence at offset itself is
        /// never counted.
        /// </summary>
        private IEnumerable<SentenceInfo> GetSentencesAfterOffset(IA2Range range, int offset)
        {
            int rangeStart = range.StartOffset;
            int rangeEnd = range.EndOffset;
            string text;
            int nextStart = 0;
            for (int i = 0; i < 1000; i++)
            {
                int nextEnd = 0;
                text = range.StartObject.GetTextAfterOffset(offset, IA2TextBoundaryType.IA2_TEXT_BOUNDARY_SENTENCE, out nextStart, out nextEnd);
                if (string.IsNullOrEmpty(text) || nextStart == -1 || nextEnd == -1 || nextEnd <= rangeStart || nextStart >= rangeEnd)
                {
                    break;
                }
                yield return new SentenceInfo(text, nextStart, nextEnd);
                offset = nextStart;
            }
        }

        /// <summary>
        /// Gets the first sentence in the current paragraph.
        /// Returns null if there's no sentence or the beginning is already reached.
        /// </summary>
        private SentenceInfo FindFirstSentence(IA2Range selection)
        {
            int sentenceStart = 0, sentenceEnd = 0;
            string text = selection.StartObject.GetTextAtOffset(selection.StartOffset, IA2TextBoundaryType.IA2_TEXT_BOUNDARY_SENTENCE, out sentenceStart, out sentenceEnd);
            if (!string.IsNullOrEmpty(text))
            {
                string trimmed = text.TrimEx();
                if (trimmed.Length > 0)
                {
                    return new SentenceInfo(trimmed,
                        sentenceStart + (text.Length - text.TrimStartEx().Length),
                        sentenceEnd - (text.Length - text.TrimEndEx().Length));
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the last sentence in the current paragraph.
        /// Returns null if there's no sentence or the end is already reached.
        /// </summary>
        private SentenceInfo FindLastSentence(IA2Range selection)
        {
            int sentenceStart = 0, sentenceEnd = 0;
            // EndOffset - 1 addresses the last character inside the range, because EndOffset
            // itself lies past it.
            string text = selection.EndObject.GetTextAtOffset(selection.EndOffset - 1, IA2TextBoundaryType.IA2_TEXT_BOUNDARY_SENTENCE, out sentenceStart, out sentenceEnd);
            if (string.IsNullOrEmpty(text))
            {
                //Could happen at the paragraph mark
                text = selection.EndObject.GetTextBeforeOffset(selection.EndOffset - 1, IA2TextBoundaryType.IA2_TEXT_BOUNDARY_SENTENCE, out sentenceStart, out sentenceEnd);
            }
            if (!string.IsNullOrEmpty(text))
            {
                string trimmed = text.TrimEx();
                if (trimmed.Length > 0)
                {
                    return new SentenceInfo(trimmed,
                        sentenceStart + (text.Length - text.TrimStartEx().Length),
                        sentenceEnd - (text.Length - text.TrimEndEx().Length));
                }
            }

            // Returns null when neither lookup gives text or when the text trims to nothing.
            return null;
        }

        /// <summary>
        /// The result only affects the count reported by the UIA first-sentence path, where false
        /// makes the count 0.
        /// </summary>
        private bool SupportsNavigation(EditorInfo editorInfo)
        {
            //Notepad++ caret char navigation is faulty when there are multiple lines selected
            return editorInfo.Type != EditorType.NotepadPP;
        }

        /// <summary>
        /// Because of [Conditional("DEBUG")], calls to this method are removed from non-DEBUG
        /// builds. The UIA overload expands a throwaway clone to the paragraph unit and disposes
        /// it.
        /// </summary>
        [Conditional("DEBUG")]
        private void VerifySimpleSelection(UIARange selection)
        {
            using (var par = selection.Clone())
                par.ExpandToEnclosingUnit(selection.Application.ParagraphUnit);
        }

        [Conditional("DEBUG")]
        private void VerifySimpleSelection(IA2Range selection)
        {
        }

        /// <summary>
        /// Expands the range to include all the paragraphs which overlap with it.
        /// Inefficient on large ranges.
        /// </summary>
        private void ExpandToParagraphs(UIARange r)
        {
            using (var app = r.Application)
            using (var startPart = r.Clone())
            {
                startPart.Collapse(RangeEndpoint.Start);
                startPart.ExpandToEnclosingUnit(app.ParagraphUnit);

                //Fix for paragraph marks not being considered
                //https://docs.microsoft.com/en-us/dotnet/api/system.windows.automation.text.textpattern.documentrange#Remarks
                UIAHelper.FixParagraphStart(startPart, out _);

                using (var endPart = r.Clone())
                {
                    endPart.Collapse(RangeEndpoint.End);

                    endPart.ExpandToEnclosingUnit(app.ParagraphUnit);

                    // The start is moved only after the end paragraph has been computed from the
                    // original end, so moving the start cannot change which paragraph the end
                    // lands in.
                    r.MoveEndpointByRange(RangeEndpoint.Start, startPart, RangeEndpoint.Start);
                    r.MoveEndpointByRange(RangeEndpoint.End, endPart, RangeEndpoint.End);
                }
            }
        }

        //Should be fast for small selection inside bigger ranges
        private UIARange GetSubrange(UIARange r, int start, int end)
        {
            // Returns a new clone that the caller owns; r itself is left unchanged. Example: start
            // 5 and end 12 collapse to r's start, move the start 5 characters, then extend the end
            // 7 characters, covering an exclusive 5..12.
            var range = r.Clone();
            range.Collapse(RangeEndpoint.Start);
            range.MoveStart(start);
            range.MoveEnd(end - start);
            return range;
        }

        private UIARange GetHighlightRange(UIARange tagRange, SentenceInfo sentence)
        {
            // The paragraph range is disposed once the highlight range is built. sentence.End is
            // passed unchanged because GetContainingSentenceInfoAsync already stored it as
            // inclusive.
            using (var para = tagRange.GetParagraphRange())
            {
                return para.GetHighlightRange(sentence.Start, sentence.End, sentence.Text, false);
            }
        }
    }
}
