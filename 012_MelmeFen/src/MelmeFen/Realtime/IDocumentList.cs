/*
 * A disposable list of document ranges that supports index lookup, updating from a new sequence
 * and a disposal event.
 */
using System;
using System.Collections.Generic;

namespace MelmeFen.Realtime
{
    public interface IDocumentList
    {
        IReadOnlyList<IDocumentRange> Blocks { get; }
        int IndexOf(IDocumentRange block);
        void Dispose();
        bool IsDisposed { get; }
        event EventHandler Disposed;
        void UpdateBlocks(IEnumerable<IDocumentRange> blocks);
    }
}
