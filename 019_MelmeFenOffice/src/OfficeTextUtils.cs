using ManagedOffice;
using Microsoft.Office.Interop.Word;
using MelmeFen.TextPositionMaps;
using MelmeFen.Utils;
using CalnoVex;
using PRITENOTextObjectModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using MelmeFen.ViewModels.Tags;

namespace MelmeFen
{
    class OfficeTextUtils : ITextUtils
    {
        public Task<IRange> GetContainingSentenceAsync(DocTagViewModel tag)
        {
            var range = (ManagedRange)tag.Range.GetRange();
            return Task.FromResult<IRange>(range.GetContainingSentence());
        }

        public Task<GetSentenceResult> GetFirstSentenceAsync(IRange selection)
        {
            var r = (ManagedRange)selection;
            return GetFirstSentenceImpl(r);
        }

        public Task<GetSentenceResult> GetNextSentenceAsync(IRange selection, IRange current)
        {
            var r = (ManagedRange)selection;
            var cur = (ManagedRange)current;
            return GetNextSentenceImpl(r, cur);
        }

        public Task<GetSentenceResult> GetPreviousSentenceAsync(IRange selection, IRange current)
        {
            var r = (ManagedRange)selection;
            var cur = (ManagedRange)current;
            return GetPreviousSentenceImpl(r, cur);
        }

        private async Task<GetSentenceResult> GetFirstSentenceImpl(ManagedRange selection)
        {           
            try
            {
                using (var fullSelection = selection.Duplicate())
                {
                    // Expand the selection to cover complete paragraph(s.)
                    ExpandToParagraphs(fullSelection);

                    var expandedSelectedText = fullSelection.Text;

                    // Calculate the offsets of the current selection relative to the extracted text, so we can get the
                    // sentence that contains it.
                    var (selectionStart, selectionEnd) = WordUtils.GetEndpointsRelativeTo(selection, fullSelection);

                    // Sentence extraction can run long on long text, so it runs on a background thread.
                    var infos = await SynchronizationContextHelper.WithUIContext(Task.Run(() =>
                    {
                        return SentenceUtils.GetSentencesInRange(expandedSelectedText, selectionStart, selectionEnd).ToArray();
                    }));

                    var first = infos[0];
                    return new GetSentenceResult(GetSubrange(fullSelection, first.Start, first.End), 0, infos.Length);
                }
            }
            catch (Exception cex)
            {
                GlobalExceptionHandler.LogError(cex);
            }

            using (var sentences = selection.Sentences)
            {
                var first = sentences.First;
                first.TrimEnd();
                return new GetSentenceResult(first, 0, sentences.Count);
            }
        }

        private async Task<GetSentenceResult> GetNextSentenceImpl(ManagedRange selection, ManagedRange current)
        {            
            try
            {
                using (var fullSelection = selection.Duplicate())
                {
                    // Expand the selection to cover complete paragraph(s.)
                    ExpandToParagraphs(fullSelection);

                    var expandedSelectedText = fullSelection.Text;

                    // Calculate the offsets of the current selection relative to the extracted text, so we can get the
                    // sentence that contains it.
                    var (selectionStart, selectionEnd) = WordUtils.GetEndpointsRelativeTo(selection, fullSelection);

                    // Calculate the offsets of the current sentence relative to the extracted text.
                    var (curStart, curEnd) = WordUtils.GetEndpointsRelativeTo(current, fullSelection);

                    // Sentence extraction can run long on long text, so it runs on a background thread.
                    var infos = await SynchronizationContextHelper.WithUIContext(Task.Run(() =>
                    {
                        return SentenceUtils.GetSentencesInRange(expandedSelectedText, selectionStart, selectionEnd).ToArray();
                    }));
                    var curIndex = SentenceUtils.FindIndexOfSentence(infos, curStart, curEnd);
                    var next = infos[curIndex + 1]; 

                    return new GetSentenceResult(GetSubrange(fullSelection, next.Start, next.End), curIndex+1, infos.Length);
                }
            }
            catch (Exception cex)
            {
                GlobalExceptionHandler.LogError(cex);
            }

            var nextRange = current.Next(WdUnits.wdSentence);
            nextRange.TrimEnd();
            using (var sentences = selection.Sentences)
            {
                return new GetSentenceResult(nextRange, OfficeTextUtils.FindIndex(sentences, nextRange), sentences.Count);
            }
        }

        private async Task<GetSentenceResult> GetPreviousSentenceImpl(ManagedRange selection, ManagedRange current)
        {            
            try
            {
                using (var fullSelection = selection.Duplicate())
                {
                    // Expand the selection to cover complete paragraph(s.)
                    ExpandToParagraphs(fullSelection);

                    var expandedSelectedText = fullSelection.Text;

                    // Calculate the offsets of the current selection relative to the extracted text, so we can get the
                    // sentence that contains it.
                    var (selectionStart, selectionEnd) = WordUtils.GetEndpointsRelativeTo(selection, fullSelection);

                    // Calculate the offsets of the current sentence relative to the extracted text.
                    var (curStart, curEnd) = WordUtils.GetEndpointsRelativeTo(current, fullSelection);

                    // Sentence extraction can run long on long text, so it runs on a background thread.
                    var infos = await SynchronizationContextHelper.WithUIContext(Task.Run(() =>
                    {
                        return SentenceUtils.GetSentencesInRange(expandedSelectedText, selectionStart, selectionEnd).ToArray();
                    }));
                    var curIndex = SentenceUtils.FindIndexOfSentence(infos, curStart, curEnd);
                    var previous = infos[curIndex - 1];

                    return new GetSentenceResult(GetSubrange(fullSelection, previous.Start, previous.End), curIndex-1, infos.Length);
                }
            }
            catch (Exception cex)
            {
                GlobalExceptionHandler.LogError(cex);
            }

            var previousRange = current.Previous(WdUnits.wdSentence);
            previousRange.TrimEnd();
            using (var sentences = selection.Sentences)
            {
                return new GetSentenceResult(previousRange, OfficeTextUtils.FindIndex(sentences, previousRange), sentences.Count);
            }
        }

        private void ExpandToParagraphs(ManagedRange r)
        {
            r.Expand(WdUnits.wdParagraph);
        }

        private ManagedRange GetSubrange(ManagedRange r, int start, int end)
        {
            ManagedRange response = r.Duplicate();
            response.Collapse(WdCollapseDirection.wdCollapseStart);
            response.MoveStart(WdUnits.wdCharacter, start);
            response.MoveEnd(WdUnits.wdCharacter, end - start);
            return response;
        }

        private static int FindIndex(ManagedSentences sentences, ManagedRange sentence)
        {
            int start = sentence.Start;
            int counter = 0;
            foreach (ManagedRange s in sentences)
            {
                using (s)
                {
                    if (s.Start == start)
                    {
                        return counter;
                    }
                    counter++;
                }
            }
            return -1;
        }

        Task<IRange> ITextUtils.GetSentencesAsync(IRange selection)
        {
            throw new NotSupportedException();
        }
    }
}
