using System.Collections.Generic;
using DiffMatchPatch;

namespace MelmeFen.Realtime
{
    /// <summary>
    /// The form of diff_xIndex that TextOffsetMap calls, which the DiffMatchPatch package has without the last argument.
    /// </summary>
    internal static class DiffMatchPatchExtensions
    {
        /// <summary>
        /// Maps a location in the first text of <paramref name="diffs"/> to the second text. A start location where text
        /// was inserted maps after the insertion (as diff_xIndex does); an end location (<paramref name="isEnd"/>) maps
        /// before it, so that a range ends right after its own last character.
        /// </summary>
        public static int diff_xIndex(this diff_match_patch dmp, List<Diff> diffs, int loc, bool isEnd)
        {
            if (!isEnd || loc == 0)
            {
                return dmp.diff_xIndex(diffs, loc);
            }

            return dmp.diff_xIndex(diffs, loc - 1) + 1;
        }
    }
}
