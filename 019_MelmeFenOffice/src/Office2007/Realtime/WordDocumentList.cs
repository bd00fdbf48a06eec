/*
 * Holds the ordered blocks of one list and keeps each block's back-reference to the list in step
 * with membership. Blocks join or leave through AddBlock, RemoveBlock or a wholesale UpdateBlocks.
 * Removing the last block disposes the list, and disposal detaches every block. Any member access
 * after disposal throws ObjectDisposedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelmeFen.Realtime
{
    public class WordDocumentList : IDocumentList
    {
        private readonly List<IDocumentRange> _blocks = new List<IDocumentRange>();

        internal WordDocumentList()
        {
        }

        public IReadOnlyList<IDocumentRange> Blocks
        {
            get
            {
                ThrowIfDisposed();
                return _blocks;
            }
        }

        public bool IsDisposed { get; private set; }

        public event EventHandler Disposed;

        public int IndexOf(IDocumentRange block)
        {
            ThrowIfDisposed();
            return _blocks.IndexOf(block);
        }

        public void Dispose()
        {
            if (!IsDisposed)
            {
                // Each block is detached before the list is cleared, so no block keeps pointing at
                // a disposed list.
                foreach (var block in _blocks.OfType<WordDocumentBlock>())
                {
                    block.SetList(null);
                }

                _blocks.Clear();

                IsDisposed = true;
                Disposed?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void AddBlock(IDocumentRange block)
        {
            ThrowIfDisposed();
            _blocks.Add(block);
        }

        internal void RemoveBlock(IDocumentRange block)
        {
            ThrowIfDisposed();
            bool removed = _blocks.Remove(block);

            // Only a removal that actually happened and left the list empty disposes it. Removing
            // an absent block changes nothing.
            if (removed && _blocks.Count == 0)
            {
                Dispose();
            }
        }

        /// <summary>
        /// Replaces the contents with the given blocks in their given order. Blocks only in the old
        /// set are detached, blocks only in the new set are attached, and blocks in both keep their
        /// link. The Cast requires changed blocks to be WordDocumentBlock instances.
        /// </summary>
        public void UpdateBlocks(IEnumerable<IDocumentRange> blocks)
        {
            ThrowIfDisposed();

            // Both sets are copied to arrays before the list is cleared, because Except is
            // evaluated lazily inside the loops.
            var previousBlocks = _blocks.ToArray();
            var newBlocks = blocks.ToArray();

            var removedBlocks = previousBlocks.Except(newBlocks).Cast<WordDocumentBlock>();
            var addedBlocks = newBlocks.Except(previousBlocks).Cast<WordDocumentBlock>();

            foreach (var wordDocumentBlock in removedBlocks)
            {
                wordDocumentBlock.SetList(null);
            }
            foreach (var wordDocumentBlock in addedBlocks)
            {
                wordDocumentBlock.SetList(this);
            }

            _blocks.Clear();
            _blocks.AddRange(newBlocks);
        }

        private void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }
    }
}
