/*
 * Keeps an IA2 application's document blocks in document order as they are added to
 * CurrentOrderedData. Order comes from comparing each block's paragraph accessible with the
 * comparer the application's document supplies. A block that sorts after the current last one is
 * appended directly. Otherwise a binary search finds its place, and a block that compares equal to
 * one already present is not inserted.
 */
using System;
using System.Collections.Generic;
using ManagedIAccessible2;
using MelmeFen.Realtime;
using AccessibleApp = IA2Text.IA2Application;
namespace MelmeFen.HighlightsOverlay
{
    public class IA2HighlightTagCache : HighlightTagCache
    {
        private readonly AccessibleApp _application;

        public IA2HighlightTagCache(bool canScrollIntoView, bool canGetDistanceBetweenRangeEndpoints,
            AccessibleApp application, IAnalysisContext analysisContext)
            : base(canScrollIntoView, canGetDistanceBetweenRangeEndpoints, analysisContext)
        {
            _application = application;
        }

        protected override void InsertOrderedCore(DocumentBlockData blockData)
        {
            if (CurrentOrderedData.Count == 0)
            {
                CurrentOrderedData.Add(blockData);
                return;
            }
            // A new comparer is built on every insert that reaches this point, so it always
            // reflects the document's current state.
            var comparer = new BlockDataComparer(_application.Document.GetAccessibleComparer(true));
            var currentBlockData = CurrentOrderedData[CurrentOrderedData.Count - 1];
            
            // Appending when the block sorts after the last entry skips the binary search for
            // blocks that arrive in order.
            if (comparer.Compare(blockData, currentBlockData) > 0)
            {
                CurrentOrderedData.Add(blockData);
            }
            else
            {
                // BinarySearch relies on the list already being sorted by this same comparer. A
                // match returns i ≥ 0 and the block is dropped as a duplicate.
                var i = CurrentOrderedData.BinarySearch(blockData, comparer);
                if (i < 0)
                {
                    // A negative result is the complement of the insertion point. A block between
                    // entries 0 and 1 gives ~1 = -2, and ~(-2) inserts it at index 1.
                    CurrentOrderedData.Insert(~i, blockData);
                }
            }
        }

        private class BlockDataComparer : Comparer<DocumentBlockData>
        {
            private readonly IComparer<Accessible2> _accessibleComparer;

            public BlockDataComparer(IComparer<Accessible2> accessibleComparer)
            {
                _accessibleComparer = accessibleComparer ?? throw new ArgumentNullException(nameof(accessibleComparer));
            }

            public override int Compare(DocumentBlockData x, DocumentBlockData y)
            {
                // Both blocks must be IA2DocumentBlock instances with Accessible2 paragraphs, or
                // these casts throw.
                var xAccessible = ((IA2DocumentBlock)x.Block).Paragraph.Accessible;
                var yAccessible = ((IA2DocumentBlock)y.Block).Paragraph.Accessible;
                return _accessibleComparer.Compare((Accessible2)xAccessible, (Accessible2)yAccessible);
            }
        }
    }
}
