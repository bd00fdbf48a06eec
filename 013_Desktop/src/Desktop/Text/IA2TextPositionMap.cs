/*
 * Maps character positions in one flat string onto the paragraphs of an IA2 range, so a span of
 * that string can become a highlight. Refresh disposes the old paragraphs, fetches the range's
 * paragraphs and joins their texts into Text, trimming the first and last to the range's offsets.
 * GetRangeCore takes a span of Text, FindPosition finds the paragraph and in-paragraph offset of
 * its start, and that paragraph builds the highlight range.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using IA2Text;
using MelmeFen.Office;
using MelmeFen.ViewModels.Interfaces;
using MelmeFen.WordHighlights;
using PRITENOTextObjectModel;

namespace MelmeFen.Text
{
    internal class IA2TextPositionMap : SimpleTextPositionMap
    {
        private readonly IA2Range _range;
        /// <summary>
        /// Parallel to _paragraphTexts: text i belongs to paragraph i, and FindPosition relies on
        /// that pairing.
        /// </summary>
        private readonly List<IA2Paragraph> _paragraphs = new List<IA2Paragraph>();
        private readonly List<string> _paragraphTexts = new List<string>();

        public IA2TextPositionMap(IA2Range range)
            : base(range)
        {
            _range = range ?? throw new ArgumentNullException(nameof(range));

            Refresh();
        }

        protected override IOfficeRange GetRangeCore(ISelectionWrapper doc, int startPos, int endPos,
            Color color, string originalText, bool hideProofing, RangeUnderlineStyle underlineStyle = RangeUnderlineStyle.HIGHLIGHT)
        {
            try
            {
                // endPos is exclusive while the paragraph call takes an inclusive end, so startPos
                // 4 and endPos 9 cover 4 through 8.
                IA2Range highlightRange = GetHighlightRangeImpl(startPos, endPos - 1, originalText);
                if (highlightRange != null)
                    return new IA2Highlight(highlightRange, color, originalText);
            }
            catch
            {
                
            }

            // Any exception, or a paragraph returning no range, ends up here as null.
            return null;
        }

        protected override void Refresh()
        {
            // The list holds the paragraph objects, so they are disposed before being dropped.
            _paragraphs.ForEach(p => p.Dispose());
            _paragraphs.Clear();
            _paragraphTexts.Clear();

            _paragraphs.AddRange(_range.GetParagraphs());
            int count = _paragraphs.Count;
            if (count > 0)
            {
                if (_range.IsDocumentRange())
                {
                    for (int i = 0; i < count; i++)
                    {
                        // Each paragraph but the last gets a trailing newline, so adjacent
                        // paragraphs do not run together in Text.
                        bool isLastParagraph = i == count - 1;
                        _paragraphTexts.Add(GetParagraphText(_paragraphs[i], 0, -1, !isLastParagraph));
                    }
                }
                else if (count == 1)
                {
                    // A range inside one paragraph uses both of its offsets on that paragraph.
                    _paragraphTexts.Add(GetParagraphText(_paragraphs[0], _range.StartOffset, _range.EndOffset));
                }
                else if (count > 1)
                {
                    // The first paragraph is read from the range's start offset, middle ones
                    // whole, and the last only up to the range's end offset.
                    _paragraphTexts.Add(GetParagraphText(_paragraphs[0], _range.StartOffset, -1, true));
                    for (int i = 1; i < count - 1; i++)
                    {
                        _paragraphTexts.Add(GetParagraphText(_paragraphs[i], 0, -1, true));
                    }

                    _paragraphTexts.Add(GetParagraphText(_paragraphs.Last(), 0, _range.EndOffset));
                }
            }

            Text = string.Concat(_paragraphTexts);
        }

        private string GetParagraphText(IA2Paragraph para, int startOffset, int endOffset, bool ensureNewLine = false)
        {
            string text = para.GetText(startOffset, endOffset);
            // A newline is added only to non-empty text not already ending in a line break.
            if (ensureNewLine && !string.IsNullOrEmpty(text) && !text.EndsWith("\n") && !text.EndsWith("\r"))
            {
                text += "\n";
            }

            return text;
        }

        private IA2Range GetHighlightRangeImpl(int start, int end, string text)
        {
            (int index, int relativeOffset) = FindPosition(start);
            var startPara = _paragraphs[index];
            if (startPara != null)
            {
                // The span is measured within the start paragraph: start 12, end 15 and relative
                // offset 2 give 2 to 5.
                int relativeEndOffset = relativeOffset + end - start;
                return startPara.GetHighlightRange(relativeOffset, relativeEndOffset, text);
            }

            return null;
        }

        private (int Index, int Offset) FindPosition(int positionInDoc)
        {
            if (positionInDoc < 0)
                throw new ArgumentException("positionInDoc cannot be negative.");

            // Search inside text array
            int index = 0;
            // For a partial range, the first paragraph's text begins at StartOffset, so offsets
            // found in it are shifted back by that amount.
            int startOffset = _range.IsDocumentRange() ? 0 : _range.StartOffset;
            for (var i = 0; i < _paragraphTexts.Count; i++)
            {
                var text = _paragraphTexts[i];
                // With text lengths 5 and 7, position 8 skips the first (0+5 is not above 8) and
                // matches the second at offset 3.
                if (index + text.Length > positionInDoc)
                {
                    int relOffset = positionInDoc - index;
                    int offset = relOffset + (i == 0 ? startOffset : 0);
                    return (i, offset);
                }
                index += text.Length;
            }

            // Positions at or past the end of Text land here; GetRangeCore turns this into null.
            throw new ArgumentException("positionInDoc is out of range of the document text.");
        }
    }
}
