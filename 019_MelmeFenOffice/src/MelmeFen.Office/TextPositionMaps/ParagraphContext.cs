/*
 * Bundles the state used while processing one paragraph of a Word document: its range, a string
 * builder, a status callback, language data, table-of-contents bounds, table spans and an optional
 * restricting selection. The derived flags sort the paragraph into table of contents, table, or
 * cut by the selection. GetTextFromParagraph returns the paragraph text trimmed to that selection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using ManagedOffice;
using Microsoft.Office.Interop.Word;
using MelmeFen.ViewModels;

namespace MelmeFen.TextPositionMaps
{
    internal partial class ParagraphContext: IDisposable
    {
        public RangeContext ParaRange { get; set; }
        public StringBuilderWrapper StringBuilder { get; set; }
        public int Index { get; set; }
        public Action<string, int, double> UpdateStatus { get; set; }
        public LanguageFilter Language { get; set; }
        public int TocStart { get; set; }
        public int TocEnd { get; set; }
        public TextPositionMap Map { get; set; }
        public List<Tuple<int, int>> Tables { get; set; }

        /// <summary>
        /// True only when the paragraph lies wholly inside TocStart..TocEnd, with both ends
        /// inclusive.
        /// </summary>
        public bool IsToc
        {
            get
            {
                if (ParaRange == null)
                    return false;
                return ParaRange.Start >= TocStart && ParaRange.End <= TocEnd;
            }
        }

        public bool IsTable
        {
            get
            {
                if (ParaRange == null || Tables == null)
                    return false;
                // Only the paragraph start is tested against each (start, end) tuple, inclusively,
                // so a paragraph that begins before a table and runs into it is not counted.
                return Tables.Any(x => x.Item1 <= ParaRange.Start && x.Item2 >= ParaRange.Start);
            }
        }

        public RangeContext RestrictingSelectionRange { get; set; }

        public bool IsRestricting
        {
            get
            {
                if (RestrictingSelectionRange == null|| ParaRange == null)
                    return false;
                // True when the selection starts strictly after the paragraph start and no later
                // than its end. A selection that starts exactly at the paragraph start gives
                // false.
                return RestrictingSelectionRange.Start > ParaRange.Start && RestrictingSelectionRange.Start <= ParaRange.End;
            }
        }

        public int ParaCount { get; set; }
        public Dictionary<WdLanguageID, int> LanguageCounts { get; set; }
        public bool UpdateIndex { get; set; }
        public HashSet<string> HeadingStyleNames { get; set; }

        internal string GetTextFromParagraph(string paraStyleNameLocal, ManagedRange paragraphRange)
        {
            int extra = 0;
            var text = paragraphRange?.Text ?? "";
            if (!string.IsNullOrEmpty(text))
            {
                int paraStart = ParaRange.Start;
                int paraEnd = ParaRange.End;
              
                // Lengths are counted in text elements, so a surrogate pair or combining sequence
                // counts as one, while ParaRange positions are document character offsets.
                var stringInfo = new StringInfo(text);
                int length = stringInfo.LengthInTextElements;
                // extra is how many elements to skip at the front. Example: a paragraph at
                // 100..150 with a selection at 120..140 gives extra 20.
                if (RestrictingSelectionRange != null && RestrictingSelectionRange.Start > paraStart)
                    extra = RestrictingSelectionRange.Start - paraStart;
                // The part after the selection end is cut off. In the same example, a length of 50
                // becomes 40, so textLength is 40 - 20 = 20.
                if (RestrictingSelectionRange != null && RestrictingSelectionRange.End < paraEnd)
                    length -= paraEnd - RestrictingSelectionRange.End;
                int textLength = length - extra;
                // The start is clamped to the last element, and at least one element is always
                // requested, even when the selection leaves nothing of this paragraph.
                int first = Math.Min(extra, stringInfo.LengthInTextElements - 1);
                int textLength1 = Math.Max(1, textLength);
                string res = stringInfo.SubstringByTextElements(first, textLength1);
                // Outside headings, carriage returns (Word's paragraph marks) become newlines;
                // heading text keeps "\r".
                if (!paraStyleNameLocal.StartsWith("Heading"))
                    res = res.Replace("\r", "\n");
                return res;
            }
            // Null, not an empty string, when the range or its text is null or empty.
            return null;
        }

        public void Dispose()
        {
            Range?.Dispose();
        }
    }
}
