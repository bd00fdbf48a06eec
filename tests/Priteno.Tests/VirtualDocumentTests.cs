using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MelmeFen.Office;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using Xunit;

namespace Priteno.Tests
{
    public class VirtualDocumentTests
    {
        [Fact]
        public void DisposingABlockRemovesItAndRaisesBothEvents()
        {
            var doc = new TestDocument(true);
            var block = new FakeBlock(0, 10);
            doc.InsertParagraph(block);
            var removed = new List<IDocumentBlock>();
            var changes = 0;
            doc.BlockRemoved += (s, b) => removed.Add(b);
            doc.BlocksChanged += (s, e) => changes++;

            block.Dispose();

            Assert.Equal(0, doc.Count);
            Assert.Equal(new IDocumentBlock[] { block }, removed);
            Assert.Equal(1, changes);
        }

        [Theory]
        [InlineData(true, 20, 30, false, false, false)]
        [InlineData(true, 0, 10, false, false, true)]
        [InlineData(true, 20, 21, false, false, true)]
        [InlineData(true, -1, 5, false, false, true)]
        [InlineData(true, 20, 30, true, false, true)]
        [InlineData(false, 20, 30, true, false, false)]
        [InlineData(false, 20, 30, true, true, true)]
        public void CleanBlocksDropsDuplicateEmptyUnplacedAndFailingBlocks(
            bool canGetEndpoints, int start, int end, bool throws, bool isEmpty, bool expectRemoved)
        {
            var doc = new TestDocument(canGetEndpoints);
            var block = new FakeBlock(start, end) { ThrowOnEndpoints = throws, IsEmpty = isEmpty };
            doc.InsertParagraph(new FakeBlock(0, 10));
            doc.InsertParagraph(block);
            var removed = 0;
            doc.BlockRemoved += (s, b) => removed++;

            Assert.Equal(expectRemoved, doc.CleanBlocks());
            Assert.Equal(expectRemoved ? 1 : 2, doc.Count);
            Assert.Equal(expectRemoved ? 1 : 0, removed);
        }

        [Fact]
        public void UpdateListsUpdatesAListThatSharesBlocksInsteadOfReplacingIt()
        {
            var a = new FakeBlock(0, 5);
            var b = new FakeBlock(5, 10);
            var c = new FakeBlock(10, 15);
            var doc = new TestDocument(true);
            var oldList = new FakeList(a, b);
            doc.UpdateLists(new[] { oldList });

            doc.UpdateLists(new[] { new FakeList(a, b, c) });

            Assert.False(oldList.IsDisposed);
            Assert.Equal(new[] { a, b, c }, oldList.Blocks);
            Assert.Same(oldList, a.List);
        }

        private class TestDocument : VirtualDocument
        {
            public TestDocument(bool canGetEndpoints) : base(canGetEndpoints)
            {
            }
        }

        private class FakeList : IDocumentList
        {
            public FakeList(params IDocumentRange[] blocks) => Blocks = blocks;

            public IReadOnlyList<IDocumentRange> Blocks { get; private set; }
            public bool IsDisposed { get; private set; }
            public event EventHandler Disposed;

            public int IndexOf(IDocumentRange block) => Blocks.ToList().IndexOf(block);
            public void UpdateBlocks(IEnumerable<IDocumentRange> blocks) => Blocks = blocks.ToArray();

            public void Dispose()
            {
                IsDisposed = true;
                Disposed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
