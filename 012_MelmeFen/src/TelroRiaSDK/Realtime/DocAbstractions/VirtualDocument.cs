/*
 * Tracks a document's blocks and lists and keeps them in step as blocks are inserted, disposed or
 * pruned. Block access goes through a lock on the block list. InsertParagraph subscribes to each
 * block's Disposed event, so a block that disposes itself drops out and raises BlockRemoved and
 * BlocksChanged. CleanBlocks prunes blocks that duplicate a later block's span, are empty or dead,
 * or throw while being judged; it uses endpoints only when the subclass passed canGetEndpoints.
 * UpdateLists reconciles the held lists with a new set and updates a matched list in place rather
 * than swapping it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelmeFen.Realtime
{
    public abstract class VirtualDocument : IDisposable
    {
        public event EventHandler<IDocumentBlock> BlockRemoved;
        public event EventHandler BlocksChanged;

        private readonly List<IDocumentBlock> _blocks = new List<IDocumentBlock>();
        private readonly List<IDocumentList> _lists = new List<IDocumentList>();
        private static readonly ListEqualityComparer _listComparer = new ListEqualityComparer();

        /// <summary>
        /// Two lists are equal when they hold the same blocks in the same order. The hash uses only
        /// the first block, so equal lists hash alike and every empty list hashes to zero.
        /// </summary>
        private class ListEqualityComparer : EqualityComparer<IDocumentList>
        {
            public override bool Equals(IDocumentList x, IDocumentList y)
            {
                return x.Blocks.SequenceEqual(y.Blocks);
            }

            public override int GetHashCode(IDocumentList obj)
            {
                return obj.Blocks.Count > 0 ? obj.Blocks[0].GetHashCode() : 0;
            }
        }

        protected VirtualDocument(bool canGetEndpoints)
        {
            CanGetEndpoints = canGetEndpoints;
        }

        public void Clear()
        {
            lock (_blocks)
            {
                foreach (var block in _blocks)
                {
                    // Unsubscribing before Dispose keeps a Disposed event from running
                    // OnBlockDisposed, which would remove from _blocks while this loop is
                    // enumerating it.
                    block.Disposed -= OnBlockDisposed;
                    block.Dispose();
                }

                _blocks.Clear();
                _lists.Clear();
                // Clear raises one BlocksChanged for the whole batch and no BlockRemoved for the
                // individual blocks.
                RaiseBlocksChanged();
            }
        }

        public void InsertParagraph(IDocumentBlock block)
        {
            lock (_blocks)
            {
                // Subscribing before the core insert means a block disposed later is taken out of
                // _blocks and reported through BlockRemoved.
                block.Disposed += OnBlockDisposed;
                InsertParagraphCore(block);
                
                RaiseBlocksChanged();
            }
        }

        /// <summary>
        /// Appends by default; an override decides where the block goes in Blocks and runs inside
        /// the lock taken by InsertParagraph.
        /// </summary>
        protected virtual void InsertParagraphCore(IDocumentBlock block)
        {
            _blocks.Add(block);
        }

        public bool CleanBlocks()
        {
            var changed = false;

            lock (_blocks)
            {
                if (_blocks.Count == 0)
                {
                    return false;
                }

                var startIndices = new HashSet<string>();

                // Walking from the end lets RemoveBlock shrink _blocks without shifting the
                // indices still to be visited. It also means any earlier block with the same span
                // is removed: two blocks at 5 and 12 both give the key "5-12", and the one nearer
                // the front goes.
                for (var i = _blocks.Count - 1; i >= 0; i--)
                {
                    var block = _blocks[i];

                    try
                    {
                        if (CanGetEndpoints)
                        {
                            block.GetEndpoints(out var start, out var end);

                            var key = start + "-" + end;
                            if (startIndices.Contains(key))
                            {
                                RemoveBlock(block);
                                changed = true;
                                continue;
                            }

                            // A start of -1, or an empty or dead block, removes the block. Its key
                            // is still recorded below, so earlier blocks with the same span are
                            // also removed as duplicates.
                            if (start == -1 || IsBlockEmpty(start, end) || IsBlockDead(block))
                            {
                                RemoveBlock(block);
                                changed = true;
                            }

                            startIndices.Add(key);
                        }
                        else if (IsBlockDead(block))
                        {
                            RemoveBlock(block);
                            changed = true;
                        }
                    }
                    catch
                    {
                        // An exception from reading endpoints or judging the block removes that
                        // block and does not end the sweep.
                        RemoveBlock(block);
                        changed = true;
                    }
                }

                // BlocksChanged is raised once per sweep and only when at least one block was
                // removed; the return value reports the same.
                if (changed)
                {
                    RaiseBlocksChanged();
                }
            }

            return changed;
        }

        public int Count
        {
            get
            {
                lock (_blocks)
                {
                    return _blocks.Count;
                }
            }
        }

        /// <summary>
        /// Gives subclasses the live list itself, the same object this class locks on, not a copy.
        /// </summary>
        protected List<IDocumentBlock> Blocks => _blocks;

        protected bool CanGetEndpoints { get; }

        /// <summary>
        /// The set differences use the sequence comparer, so a list whose blocks changed counts
        /// both as new and as gone. Each new list is then paired with the first gone list that
        /// shares any block, and the old instance takes the new blocks through UpdateBlocks. For
        /// example, a held list [b1,b2] and a new list [b1,b2,b3] share b1, so the held list is
        /// updated and kept. Gone lists left unpaired are disposed, and new lists left unpaired are
        /// added and linked to their blocks.
        /// </summary>
        public void UpdateLists(IEnumerable<IDocumentList> newLists)
        {
            var existingLists = _lists.ToArray();

            var listsToAdd = newLists.Except(existingLists, _listComparer).ToList();
            var listsToRemove = existingLists.Except(newLists, _listComparer).ToList();

            var listsToUpdate = new List<Tuple<IDocumentList, IDocumentList>>();

            foreach (var newList in listsToAdd.ToArray())
            {
                var replacedList = listsToRemove.Find(x => x.Blocks.Intersect(newList.Blocks).Any());

                if (replacedList != null)
                {
                    listsToAdd.Remove(newList);
                    listsToRemove.Remove(replacedList);
                    listsToUpdate.Add(Tuple.Create(replacedList, newList));
                }
            }

            foreach (var list in listsToRemove)
            {
                _lists.Remove(list);
                list.Disposed -= OnListDisposed;
                list.Dispose();
            }

            foreach (var list in listsToUpdate)
            {
                var oldList = list.Item1;
                var newList = list.Item2;

                oldList.UpdateBlocks(newList.Blocks);
            }

            foreach (var list in listsToAdd)
            {
                // Only members that are IDocumentBlock get SetList; other block types in the list
                // are left as they are.
                foreach (var block in list.Blocks.OfType<IDocumentBlock>())
                {
                    block.SetList(list);
                }

                list.Disposed += OnListDisposed;
                _lists.Add(list);
            }
        }

        public void Dispose()
        {
            Clear();
        }

        /// <summary>
        /// A span whose end is one past its start counts as empty, for example start 10 and end 11.
        /// </summary>
        protected virtual bool IsBlockEmpty(int start, int end)
        {
            return end == start + 1;
        }

        protected virtual bool IsBlockDead(IDocumentBlock block)
        {
            if (block.IsDisposed)
                return true;

            // Without endpoints, the block's own IsEmpty stands in for the IsBlockEmpty span test.
            if (!CanGetEndpoints)
            {
                if (block.IsEmpty)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Runs when a tracked block disposes itself. BlockRemoved is raised even if the block is
        /// no longer in _blocks, but BlocksChanged follows only an actual removal.
        /// </summary>
        private void OnBlockDisposed(object sender, EventArgs e)
        {
            lock (_blocks)
            {
                var block = (IDocumentBlock) sender;
                block.Disposed -= OnBlockDisposed;
                BlockRemoved?.Invoke(this, block);
                var removed = _blocks.Remove(block);

                if (removed)
                {
                    RaiseBlocksChanged();
                }
            }
        }

        private void OnListDisposed(object sender, EventArgs e)
        {
            _lists.Remove((IDocumentList) sender);
        }

        /// <summary>
        /// Its only caller, CleanBlocks, holds the block lock. The handler is detached before
        /// Dispose so the block's Disposed event does not reach OnBlockDisposed and report the
        /// block a second time.
        /// </summary>
        private void RemoveBlock(IDocumentBlock block)
        {
            BlockRemoved?.Invoke(this, block);
            block.Disposed -= OnBlockDisposed;
            block.Dispose();
            _blocks.Remove(block);
        }

        private void RaiseBlocksChanged()
        {
            BlocksChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Carries the visible blocks for a change notification; the constructor throws
    /// ArgumentNullException for a null list.
    /// </summary>
    public class VisibleBlocksChangedEventArgs
    {
        public VisibleBlocksChangedEventArgs(IReadOnlyList<IDocumentBlock> visibleBlocks)
        {
            VisibleBlocks = visibleBlocks ?? throw new ArgumentNullException(nameof(visibleBlocks));
        }

        public IReadOnlyList<IDocumentBlock> VisibleBlocks { get; }
    }
}
