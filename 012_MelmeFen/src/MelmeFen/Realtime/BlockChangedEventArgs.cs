/*
 * Event payload carrying a changed document block, its priority and whether it was deleted; all
 * three are fixed at construction.
 */
using System;

namespace MelmeFen.Realtime
{
    public class BlockChangedEventArgs : EventArgs
    {
        public IDocumentBlock Block { get; }
        public BlockPriority Priority { get; }
        public bool IsDeleted { get; }

        public BlockChangedEventArgs(IDocumentBlock block, BlockPriority priority, bool isDeleted)
        {
            Block = block;
            Priority = priority;
            IsDeleted = isDeleted;
        }
    }
}
