using System.Collections.Generic;
using MelmeFen.Realtime.Scores;
using Xunit;

namespace Priteno.Tests
{
    public class TextStatsTests
    {
        [Theory]
        [InlineData("WordCount", new double[] { 3 }, new double[] { 4 }, new double[] { 7 })]
        [InlineData("WordCount", new double[0], new double[] { 4 }, new double[] { 4 })]
        [InlineData("SentenceLength", new double[] { 3 }, new double[] { 4 }, new double[] { 3, 4 })]
        [InlineData("ToneParagraph", new double[] { 1, 2 }, new double[] { 4 }, new double[] { 1, 2, 4 })]
        public void MergeAddsSingleValuesAndAppendsListValues(string type, double[] mine, double[] other, double[] expected)
        {
            var stat = new ApiTextStat(type, mine, null);

            stat.Merge(new ApiTextStat(type, other, null));

            Assert.Equal(expected, stat.Values);
        }

        [Fact]
        public void DictionaryMergeCopiesNewStatsAndMergesKnownOnes()
        {
            var added = new ApiTextStat("Grammar", new double[] { 2 }, null);
            var stats = new Dictionary<string, ApiTextStat> { ["WordCount"] = new ApiTextStat("WordCount", new double[] { 10 }, null) };

            stats.Merge(new[] { new ApiTextStat("WordCount", new double[] { 5 }, null), added });
            stats["Grammar"].Merge(added);

            Assert.Equal(15, stats["WordCount"].Value);
            Assert.Equal(4, stats["Grammar"].Value);
            Assert.Equal(2, added.Value);
        }
    }
}
