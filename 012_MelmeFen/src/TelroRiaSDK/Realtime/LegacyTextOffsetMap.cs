/*
 * Maps offsets between a full text and the text left after removing recorded deletion ranges,
 * counting in text elements. AddDeletion collects ranges, which are sorted and merged lazily.
 * GetReducedText builds the reduced text and stores, for each deletion, where it begins in that
 * text. The two full-string methods read those stored starts, so they rely on GetReducedText
 * having run after the last AddDeletion.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using MelmeFen.Utils;

namespace MelmeFen.Realtime
{
    public class LegacyTextOffsetMap : ITextOffsetMap
    {
        /// <summary>
        /// A removed range with an exclusive end; StartShort is its start within the reduced text
        /// and is set only by GetReducedText.
        /// </summary>
        private class Deletion
        {
            public int Start { get; set; }
            public int End { get; set; }
            public int Length() => End - Start;

            public int StartShort { get; set; }
        }

        private readonly List<Deletion> _deletions = new List<Deletion>();
        private readonly StringInfo _fullText;
        private bool _deletionsSortedAndMerged;

        public LegacyTextOffsetMap(string fullText)
        {
            if (fullText != null)
            {
                _fullText = new StringInfo(fullText);
            }
        }

        public void AddDeletion(int start, int end)
        {
            _deletions.Add(new Deletion
            {
                Start = start,
                End = end
            });

            _deletionsSortedAndMerged = false;
        }

        public string GetReducedText()
        {
            // With nothing to delete, the full text is returned unchanged, or an empty string when
            // there is no text.
            if (_deletions == null || !_deletions.Any() || _fullText.IsNullOrEmpty())
                return _fullText?.String ?? "";

            int scanningPos = 0;
            int totalLength = _fullText.LengthInTextElements;
            var result = new StringBuilder();

            SortAndMergeDeletions();

            // Example: "abcdef" with the range 1 to 3 keeps "a", records StartShort 1, jumps to 3
            // and later appends "def", giving "adef".
            foreach (var deletion in _deletions)
            {
                if (deletion.Start < scanningPos)
                {
                    continue;
                }

                var partLength = deletion.Start - scanningPos;
                var part = _fullText.SubstringByTextElements(scanningPos, partLength);
                result.Append(part);

                deletion.StartShort = result.GetLengthInTextElements();

                scanningPos = deletion.End;
            }

            if (totalLength - scanningPos > 0 && scanningPos < totalLength && scanningPos >= 0)
            {
                var lastPart = _fullText.SubstringByTextElements(scanningPos);
                result.Append(lastPart);
            }

            return result.ToString();
        }

        private void SortAndMergeDeletions()
        {
            if (_deletionsSortedAndMerged)
            {
                return;
            }

            // Sorting by start lets one pass merge each range into its predecessor when they
            // overlap or touch, so 2 to 5 and 5 to 8 become 2 to 8.
            _deletions.Sort((a, b) => a.Start.CompareTo(b.Start));
            var i = 1;

            while (i < _deletions.Count)
            {
                var cur = _deletions[i - 1];
                var next = _deletions[i];

                if (next.Start <= cur.End)
                {
                    cur.End = Math.Max(cur.End, next.End);
                    _deletions.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            _deletionsSortedAndMerged = true;
        }

        /// <summary>
        /// Adds back every deletion that begins at or before the reduced offset; with "adef" from
        /// "abcdef", offset 1 maps to 3, the "d".
        /// </summary>
        public int GetOffsetInFullStringForStart(int offset)
        {
            SortAndMergeDeletions();

            var items = _deletions.Where(x => x.StartShort <= offset);
            return offset + items.Sum(x => x.Length());
        }

        /// <summary>
        /// The strict comparison keeps an end offset that sits right at a deletion before that
        /// deletion: end offset 1 in "adef" maps to 1, not 3.
        /// </summary>
        public int GetOffsetInFullStringForEnd(int offset)
        {
            SortAndMergeDeletions();

            var items = _deletions.Where(x => x.StartShort < offset);
            return offset + items.Sum(x => x.Length());
        }

        /// <summary>
        /// Subtracts every deletion that starts before the full offset; offset 4, the "e" of
        /// "abcdef", maps to 2 in "adef".
        /// </summary>
        public int GetOffsetInReducedString(int offset)
        {
            SortAndMergeDeletions();

            var items = _deletions.Where(x => x.Start < offset);
            return offset - items.Sum(x => x.Length());
        }
    }
}
