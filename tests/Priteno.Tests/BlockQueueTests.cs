using System.Collections.Generic;
using System.Linq;
using MelmeFen.Realtime;
using MelmeFen.Realtime.Scores;
using Xunit;

namespace Priteno.Tests
{
    public class BlockQueueTests
    {
        [Fact]
        public void TryDequeueServesHigherPrioritiesFirstAndStopsAtTheLowestAsked()
        {
            var queue = new BlockQueue();
            var low = new FakeBlock(0, 10);
            var high = new FakeBlock(10, 20);
            var normal = new FakeBlock(20, 30);
            queue.Enqueue(low, BlockPriority.Low);
            queue.Enqueue(high, BlockPriority.Normal);
            queue.Enqueue(normal, BlockPriority.Normal);
            queue.UpdatePriority(high, BlockPriority.High);

            Assert.True(queue.TryDequeue(BlockPriority.Normal, out var first, out var firstPriority));
            Assert.True(queue.TryDequeue(BlockPriority.Normal, out var second, out _));
            Assert.False(queue.TryDequeue(BlockPriority.Normal, out _, out _));

            Assert.Same(high, first);
            Assert.Equal(BlockPriority.High, firstPriority);
            Assert.Same(normal, second);
            Assert.False(queue.IsEmpty);
        }

        [Fact]
        public void TryDequeueChunkTakesBlocksUntilTheirLengthPassesTheMaximum()
        {
            var queue = new BlockQueue();
            var blocks = new[] { new FakeBlock(0, 300), new FakeBlock(300, 600), new FakeBlock(600, 700), new FakeBlock(700, 800) };
            foreach (var block in blocks)
                queue.Enqueue(block, BlockPriority.Normal);

            Assert.True(queue.TryDequeueChunk(500, out var chunk));

            Assert.Equal(blocks.Take(2), chunk);
            Assert.True(queue.TryDequeueChunk(500, out chunk));
            Assert.Equal(blocks.Skip(2), chunk);
            Assert.False(queue.TryDequeueChunk(500, out _));
        }

        [Fact]
        public void TagsCacheKeepsLightAndHeavyResultsApart()
        {
            var cache = new TagsCache();
            var tag = new ExtendedDocTag("teh", 4, 6, "grammar", null, "spelling", "typo", null, new List<string> { "the" }, "1", "t1",
                false, null, null, null, null, null, null, false, null, default, null, false);
            cache.Set("Fix teh typo", TagType.Light, new TagResult(new List<IExtendedDocTag> { tag }, new Dictionary<string, ApiTextStat>()));

            Assert.Single(cache.Get("Fix teh typo", TagType.Light).Tags);
            Assert.Null(cache.Get("Fix teh typo", TagType.Heavy));
        }
    }
}
