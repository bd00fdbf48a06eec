/*
 * Keeps the known paragraph blocks of a UI Automation document in the base Blocks list, sorted by
 * range start, and finds the block for a paragraph range by binary search. The lookup comparer
 * depends on the editor type: some types match a block when either its end or its start coincides,
 * the rest only by start. Text changes invalidate the cached data of each UIADocumentBlock. The
 * lookup and invalidation paths lock Blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutomationCommon;
using PRITENOTextObjectModel;
using UIAText;

namespace MelmeFen.Realtime
{
    internal class UIAVirtualDocument : VirtualDocument
    {
        /// <summary>
        /// Read once from the application; it picks the lookup comparer and drives the extra
        /// dead-block rule in IsBlockDead.
        /// </summary>
        private readonly EditorInfo _editorInfo;
        /// <summary>
        /// Chosen once in the constructor and used only for lookups; insertion sorts with the
        /// default comparer instead.
        /// </summary>
        private readonly BlockComparer _blockComparerForFindingExisting;

        /// <summary>
        /// Search probe that wraps a paragraph range so BinarySearch can compare it with stored
        /// blocks. BlockComparer reads only Range, and every other member throws
        /// NotSupportedException, so any other use fails at once.
        /// </summary>
        private class ComparisonOnlyBlock : IUIADocumentBlock
        {
            public ComparisonOnlyBlock(UIARange paragraphRange)
            {
                Range = paragraphRange;
            }

            public UIARange Range { get; }

            public bool CanGetEndpoints => throw new NotSupportedException();

            public bool IsEmpty => throw new NotSupportedException();

            public bool IsDisposed => throw new NotSupportedException();

            public IDocumentList List => throw new NotSupportedException();

            public bool NeverChecked => throw new NotSupportedException();

            public int LastCheckLength => throw new NotSupportedException();

            public event EventHandler Disposed;

            public System.Threading.Tasks.Task<bool> ChangedSinceLastCheckAsync(System.Threading.CancellationToken ct)
            {
                throw new NotSupportedException();
            }

            public int CompareStart(IDocumentRange targetRange)
            {
                throw new NotSupportedException();
            }

            public int CompareTo(IDocumentBlock other)
            {
                throw new NotSupportedException();
            }

            public void Dispose()
            {
                throw new NotSupportedException();
            }

            public void GetEndpoints(out int start, out int end)
            {
                throw new NotSupportedException();
            }

            public Realtime.ApiClasses.ApiTextFormatting[] GetFormatting(int length)
            {
                throw new NotSupportedException();
            }

            public System.Threading.Tasks.Task<DocumentBlockInfo> GetInfoAsync(System.Threading.CancellationToken ct)
            {
                throw new NotSupportedException();
            }

            public Realtime.ApiClasses.ApiLanguageEnum GetLanguage()
            {
                throw new NotSupportedException();
            }

            public Office.IOfficeRange GetRange(int tagStartPosInDoc, int tagEndPosInDoc, System.Drawing.Color tagColor, string tagText)
            {
                throw new NotSupportedException();
            }

            public int GetStart()
            {
                throw new NotSupportedException();
            }

            public System.Threading.Tasks.Task<string> GetTextAsync(System.Threading.CancellationToken ct)
            {
                throw new NotSupportedException();
            }

            System.Threading.Tasks.Task<string> IDocumentRange.GetCurrentTextAsync()
            {
                throw new NotSupportedException();
            }

            public System.Threading.Tasks.Task<ITextOffsetMap> GetTextOffsetMapAsync(System.Threading.CancellationToken ct)
            {
                throw new NotSupportedException();
            }

            public bool NeedsCheck(bool revisionsChanged)
            {
                throw new NotSupportedException();
            }

            public void SetCheckFailed()
            {
                throw new NotSupportedException();
            }

            public System.Threading.Tasks.Task SetCheckingAsync(System.Threading.CancellationToken ct)
            {
                throw new NotSupportedException();
            }

            public void SetList(IDocumentList newList)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The base receives whether the application can measure distances between range endpoints.
        /// </summary>
        public UIAVirtualDocument(UIAApplication application) : base(application.CanGetDistanceBetweenRangeEndpoints)
        {
            _editorInfo = application.EditorInfo;
            _blockComparerForFindingExisting = GetBlockComparerForFindingExisting(_editorInfo);
        }

        /// <summary>
        /// Returns the stored block that the comparer treats as equal to para, or null when the
        /// list is empty or nothing matches. para is only wrapped, not stored or disposed, so the
        /// caller keeps ownership of it.
        /// </summary>
        public IDocumentBlock GetBlockAtPosition(UIARange para)
        {
            lock (Blocks)
            {
                if (Blocks.Count > 0)
                {
                    // Fast
                    int index = Blocks.BinarySearch(new ComparisonOnlyBlock(para), _blockComparerForFindingExisting);
                    // A negative index means no match; with BlockComparer.EndOrStart a match may
                    // share only its end or only its start with para. The search relies on Blocks
                    // staying sorted by start.
                    if (index >= 0)
                    {
                        return Blocks[index];
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// Called on each text change; only UIADocumentBlock entries are touched, and other block
        /// types in the list are skipped.
        /// </summary>
        public void OnTextChanged()
        {
            lock (Blocks)
            {
                foreach (var blocks in Blocks.OfType<UIADocumentBlock>())
                {
                    blocks.InvalidateCache();
                }
            }
        }

        protected override void InsertParagraphCore(IDocumentBlock block)
        {
            // The paragraph might already exist because we check more frequently than document updates happen.
            // We maintain a list of blocks that we know about, ordered by their range start points.
            // If the new block starts after the last known block we add it at the end of the list,
            // otherwise we insert it at its sorted position.

            if (Blocks.Count == 0 || block.CompareStart(Blocks.Last()) > 0)
            {
                // The append path costs a single comparison with the last block.
                Blocks.Add(block);
            }
            else
            {
                // List.BinarySearch without a comparer uses Comparer<IDocumentBlock>.Default. A
                // hit means an equal block is already stored, so the new one is not added; a miss
                // returns the bitwise complement of the insertion point, e.g. -3 means insert at
                // 2.
                int index = Blocks.BinarySearch(block);
                if (index < 0)
                {
                    Blocks.Insert(~index, block);
                }
            }
        }

        /// <summary>
        /// Equal offsets mean zero length, e.g. start 15 and end 15.
        /// </summary>
        protected override bool IsBlockEmpty(int start, int end)
        {
            return start == end;
        }

        /// <summary>
        /// For EditorType.Word an empty block also counts as dead, on top of the base rules.
        /// </summary>
        protected override bool IsBlockDead(IDocumentBlock block)
        {
            if (base.IsBlockDead(block))
            {
                return true;
            }
            
            return (_editorInfo.Type == EditorType.Word) && block.IsEmpty;
        }


        private IDocumentBlock GetBlockAtPositionSlow(UIARange para)
        {
            // We don't think this can happen any more, but if it can't get endpoints we just look for the first paragraph
            // that starts on the same position as this range.
            if (para.CanGetDistanceBetweenEndpoints)
            {
                if (para.SupportsCachedEndpoints)
                {
                    int paraStart = para.CachedStart;
                    int paraEnd = para.CachedEnd;
                    return Blocks.Find(x =>
                    {
                        UIARange r = ((UIADocumentBlock)x).Range;
                        return r.CachedStart == paraStart || r.CachedEnd == paraEnd;
                    });
                }
                else
                {
                    return Blocks.Find(x =>
                    {
                        UIARange r = ((UIADocumentBlock)x).Range;
                        return r.CompareEndpoints(RangeEndpoint.Start, para, RangeEndpoint.Start) == 0
                            || r.CompareEndpoints(RangeEndpoint.End, para, RangeEndpoint.End) == 0;
                    });
                }
            }
            else
            {
                return Blocks.Find(x => ((UIADocumentBlock)x).Range.CompareEndpoints(RangeEndpoint.Start, para, RangeEndpoint.Start) == 0);
            }
        }

        private static BlockComparer GetBlockComparerForFindingExisting(EditorInfo editorInfo)
        {
            // Some editors let us match an existing block by either its range start or its range end,
            // all others are matched by the range start only.
            EditorType editorType = editorInfo.Type;
            if (editorType == EditorType.Word 
                || editorType == EditorType.LibreOffice
                || editorType == EditorType.Excel)
            {
                return BlockComparer.EndOrStart;
            }
            else
            {
                return BlockComparer.Start;
            }
        }

        /// <summary>
        /// Orders blocks by their UIARange. Both arguments must implement IUIADocumentBlock, or the
        /// cast throws InvalidCastException. The shared instances hold nothing but their fixed
        /// mode.
        /// </summary>
        private class BlockComparer : Comparer<IDocumentBlock>
        {
            public static BlockComparer Start { get; } = new BlockComparer(ComparisonMode.Start);

            public static BlockComparer End { get; } = new BlockComparer(ComparisonMode.End);

            public static BlockComparer EndOrStart { get; } = new BlockComparer(ComparisonMode.EndOrStart);

            private readonly ComparisonMode _mode;

            private BlockComparer(ComparisonMode mode)
            {
                _mode = mode;
            }

            public override int Compare(IDocumentBlock x, IDocumentBlock y)
            {
                UIARange xRange = ((IUIADocumentBlock)x).Range;
                UIARange yRange = ((IUIADocumentBlock)y).Range;
                switch (_mode)
                {
                    case ComparisonMode.Start: return xRange.CompareStart(yRange, true);
                    case ComparisonMode.End: return xRange.CompareEnd(yRange);
                    // Example: a stored paragraph whose start moved but whose end still equals the
                    // probe's end compares as 0 and is found. If neither the end nor the start
                    // matches, the start comparison decides the search direction.
                    case ComparisonMode.EndOrStart:
                        {
                            // The end test is applied first because CompareStart can fail
                            // when the paragraphs are exactly the same.
                            int end = xRange.CompareEnd(yRange);
                            if (end == 0)
                            {
                                return 0;
                            }
                            
                            int start = xRange.CompareStart(yRange, true);
                            if (start == 0)
                            {
                                return 0;
                            }
                            
                            // Returning the start ordering keeps the search direction consistent
                            // with the list's start-based sort.
                            return start;
                        }
                    default:
                        // Reached only for a value outside the three declared modes.
                        throw new InvalidOperationException();
                }
            }

            private enum ComparisonMode
            {
                Start,
                End,
                EndOrStart
            }
        }
    }
}
