/*
 * Flattens the tags of an ordered list of document-block data into one list, built once in the
 * constructor. It then offers indexed access, Any and a linear FindIndex over that list. Length is
 * fixed at construction, so tags added to the blocks afterwards are not seen.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using MelmeFen.ViewModels.Tags;

namespace MelmeFen.HighlightsOverlay
{
    /// <summary>
    /// Class that provides tag related collections without actually materializing a new list for each operation
    /// </summary>
    public class VirtualTagArray : IDisposable
    {
        private readonly List<HighlightTagCache.DocumentBlockData> _currentOrderedData;
        private readonly List<DocTagViewModel> _allTags;

        public VirtualTagArray(List<HighlightTagCache.DocumentBlockData> currentOrderedData)
        {
            _currentOrderedData = currentOrderedData;
            _allTags = new List<DocTagViewModel>();
            // Tags keep block order then in-block order, so blocks holding 2 and 3 tags give
            // Length 5, and index 3 is the second block's second tag.
            foreach (var b in _currentOrderedData)
            {
                _allTags.AddRange(b.Tags);
            }

            Length = _allTags.Count;
        }

        public int Length { get; }

        /// <summary>
        /// An index at or past Length yields null instead of throwing; a negative index still
        /// throws from the list.
        /// </summary>
        public DocTagViewModel this[int index] => index < Length ? _allTags[index] : null;

        public bool Any() => Length > 0;

        /// <summary>
        /// Returns the first matching index in flattened order, or -1 when none match or the array
        /// is empty.
        /// </summary>
        public int FindIndex(Func<DocTagViewModel, bool> func)
        {
            for (var i = 0; i < Length; i++)
            {
                var tag = this[i];
                if (func(tag))
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Conditional("DEBUG") strips calls to this method from non-DEBUG builds.
        /// </summary>
        [Conditional("DEBUG")]
        private void FreezeBlocks()
        {
            _currentOrderedData.ForEach(x =>
            {
            });
        }

        [Conditional("DEBUG")]
        private void UnfreezeBlocks()
        {
            _currentOrderedData.ForEach(x =>
            {
            });
        }

        public void Dispose()
        {
        }
    }
}
