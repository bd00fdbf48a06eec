using UIAText.Utils;
using Xunit;

namespace Priteno.Tests
{
    public class UIATextUtilsTests
    {
        [Theory]
        [InlineData(new[] { 1, 2, 3 }, new[] { 1, 2, 3 }, true)]
        [InlineData(new[] { 1, 2, 3 }, new[] { 1, 2, 4 }, false)]
        public void RuntimeIdsAreEqualWhenTheirElementsAre(int[] x, int[] y, bool expected)
        {
            Assert.Equal(expected, RuntimeIdComparer.Default.Equals(x, y));
        }

        [Fact]
        public void WeakCollectionRemovesOnlyTheGivenItem()
        {
            string a = "a", b = "b", c = "c";
            var collection = new WeakCollection<string>();
            collection.Add(a);
            collection.Add(b);
            collection.Add(c);

            Assert.True(collection.Remove(b));
            Assert.False(collection.Remove(b));
            Assert.Equal(new[] { a, c }, collection.GetLiveItems());
        }
    }
}
