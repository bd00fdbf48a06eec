using System.Linq;
using MelmeFen.Utils;
using Xunit;

namespace Priteno.Tests
{
    public class SentenceUtilsTests
    {
        private const string Text = "Hello there.  How are you?\u00A0 Fine.";

        [Fact]
        public void SplitIntoSentencesTrimsSpacesAndReportsOffsetsInTheWholeText()
        {
            var sentences = SentenceUtils.SplitIntoSentences(Text, 10).ToArray();

            Assert.Equal(new[] { "Hello there.", "How are you?", "Fine." }, sentences.Select(s => s.Text));
            Assert.Equal(new[] { 10, 24, 38 }, sentences.Select(s => s.Start));
            Assert.Equal(new[] { 22, 36, 43 }, sentences.Select(s => s.End));
        }

        [Theory]
        [InlineData(0, 5, "Hello there.")]
        [InlineData(12, 14, "How are you?")]
        [InlineData(20, 30, "How are you?|Fine.")]
        public void GetSentencesInRangeReturnsSentencesTouchingTheRange(int rangeStart, int rangeEnd, string expected)
        {
            var sentences = SentenceUtils.GetSentencesInRange(Text, rangeStart, rangeEnd);

            Assert.Equal(expected, string.Join("|", sentences.Select(s => s.Text)));
        }
    }
}
