/*
 * Fills a CorrectionContext from a document tag with the text of the sentence containing the tag
 * and the tag's start and end offsets within it. The start comes from the length of the text
 * between sentence start and tag start, mapped to an offset in the reduced string through the
 * sentence's text offset map.
 */
using ManagedOffice;
using MelmeFen.Realtime;
using MelmeFen.TextPositionMaps;
using MelmeFen.Utils;
using MelmeFen.ViewModels.Tags;
using System;
using System.Threading.Tasks;

namespace MelmeFen
{
    class CorrectionContextExtractor : CorrectionContextExtractorBase
    {
        protected override Task ResolveAsync(CorrectionContext correctionContext, DocTagViewModel tag)
        {
            var range = (ManagedRange)tag.Range.GetRange();
            var sentence = range.GetContainingSentence();

            correctionContext.Text = sentence.Text;
            correctionContext.StartPos = GetStartRelativeToSentence(tag, sentence);
            // EndPos is inclusive: a 5-character tag at StartPos 3 gives EndPos 7.
            correctionContext.EndPos = correctionContext.StartPos + tag.Text.Length - 1;

            return TaskEx.CompletedTask;
        }

        private int GetStartRelativeToSentence(DocTagViewModel tag, ManagedRange sentence)
        {
            var tagRange = (ManagedRange)tag.Range.GetRange();
            int tagStart = tagRange.Start;
            int sentStart = sentence.Start;
            if (tagStart == sentStart)
            {
                return 0;
            }

            // Working on a duplicate leaves the sentence range itself unchanged while the copy
            // ends at the tag start.
            using (var r = sentence.Duplicate())
            {
                r.End = tagRange.Start;
                string precedingText = r.Text;
                if (string.IsNullOrEmpty(precedingText))
                {
                    return 0;
                }
                ITextOffsetMap preMap = WordUtils.GetTextOffsetMapForRange(sentence, true, false);
                int offsetLen = precedingText.Length;
                return preMap.GetOffsetInReducedString(offsetLen);                
            }
        }
    } 
}
