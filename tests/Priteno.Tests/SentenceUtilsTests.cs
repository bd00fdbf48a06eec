using MelmeFen.Utils;
using Xunit;

namespace Priteno.Tests
{
    public class SentenceUtilsTests
    {
        private const string Text = "Hello there.  How are you?\u00A0 Fine.";

        // sentences are trimmed of spaces and placed in the whole text, in which this text starts at 10
        [Fact]
        public void GetSentencesInRangeReturnsTheTrimmedSentencesTouchingTheRange()
        {
            var sentence = Assert.Single(SentenceUtils.GetSentencesInRange(Text, 23, 30, 10));

            Assert.Equal(("How are you?", 24, 36), (sentence.Text, sentence.Start, sentence.End));
        }
    }
}
