/*
 * Maps offsets between a full text and an optional reduced text by diffing the two with
 * diff-match-patch. Without a reduced text, every offset maps to itself and the full text serves
 * as the reduced text. Each direction's diff is computed on first use and kept, and one
 * diff_match_patch instance is shared by all maps.
 */
using System.Collections.Generic;
using DiffMatchPatch;

namespace MelmeFen.Realtime
{
    public class TextOffsetMap : ITextOffsetMap
    {
        private static readonly diff_match_patch _diffMatchPatch = new diff_match_patch();

        private readonly string _fullText;
        private readonly string _reducedText;
        private List<Diff> _reducedToFull;
        private List<Diff> _fullToReduced;

        public TextOffsetMap(string fullText, string reducedText = null)
        {
            _fullText = fullText;
            _reducedText = reducedText;
        }

        public string GetReducedText()
        {
            return _reducedText ?? _fullText;
        }

        /// <summary>
        /// diff_xIndex takes an offset in the diff's first text, here the reduced text, and gives
        /// the matching offset in the second.
        /// </summary>
        public int GetOffsetInFullStringForStart(int offset)
        {
            if (_reducedText != null)
                return _diffMatchPatch.diff_xIndex(ReducedToFull, offset, false);

            return offset;
        }

        public int GetOffsetInFullStringForEnd(int offset)
        {
            if (_reducedText != null)
                return _diffMatchPatch.diff_xIndex(ReducedToFull, offset, true);

            return offset;
        }

        public int GetOffsetInReducedString(int offset)
        {
            if (_reducedText != null)
                return _diffMatchPatch.diff_xIndex(FullToReduced, offset, false);

            return offset;
        }

        private List<Diff> ReducedToFull
        {
            get
            {
                if (_reducedToFull == null &&
                    _reducedText != null)
                {
                    _reducedToFull = Diff(_reducedText, _fullText);
                }

                return _reducedToFull;
            }
        }

        private List<Diff> FullToReduced
        {
            get
            {
                if (_fullToReduced == null &&
                    _reducedText != null)
                {
                    _fullToReduced = Diff(_fullText, _reducedText);
                }

                return _fullToReduced;
            }
        }

        /// <summary>
        /// The semantic and efficiency cleanups fold short equalities into the surrounding edits,
        /// so the mapping follows larger runs of change.
        /// </summary>
        private static List<Diff> Diff(string text1, string text2)
        {
            var diff = _diffMatchPatch.diff_main(text1, text2);
            _diffMatchPatch.diff_cleanupSemantic(diff);
            _diffMatchPatch.diff_cleanupEfficiency(diff);
            return diff;
        }
    }
}
