using MelmeFen.Realtime;
using Xunit;

namespace Priteno.Tests
{
    public class TextOffsetMapTests
    {
        private static ITextOffsetMap Map(bool legacy)
        {
            if (!legacy)
                return new TextOffsetMap("abXYcd", "abcd");

            var map = new LegacyTextOffsetMap("abXYcd");
            map.AddDeletion(2, 4);
            Assert.Equal("abcd", map.GetReducedText());
            return map;
        }

        // at the removal point a start moves past the removed "XY", an end stays before it
        [Theory]
        [InlineData(false, 2, 4, 2)]
        [InlineData(false, 3, 5, 5)]
        [InlineData(true, 2, 4, 2)]
        [InlineData(true, 3, 5, 5)]
        public void ReducedOffsetMapsToFullStartAndEndAroundRemovedText(bool legacy, int reduced, int start, int end)
        {
            var map = Map(legacy);

            Assert.Equal(start, map.GetOffsetInFullStringForStart(reduced));
            Assert.Equal(end, map.GetOffsetInFullStringForEnd(reduced));
        }

        [Theory]
        [InlineData(false, 1, 1)]
        [InlineData(false, 4, 2)]
        [InlineData(true, 1, 1)]
        [InlineData(true, 4, 2)]
        public void FullOffsetMapsToReducedOffset(bool legacy, int full, int reduced)
        {
            Assert.Equal(reduced, Map(legacy).GetOffsetInReducedString(full));
        }

        [Fact]
        public void LegacyMapSortsAndMergesOverlappingDeletions()
        {
            var map = new LegacyTextOffsetMap("abcdefg");
            map.AddDeletion(2, 5);
            map.AddDeletion(1, 3);

            Assert.Equal("afg", map.GetReducedText());
            Assert.Equal(5, map.GetOffsetInFullStringForStart(1));
            Assert.Equal(6, map.GetOffsetInFullStringForEnd(2));
        }
    }
}
