using MelmeFen.Realtime.Scores;
using Xunit;

namespace Priteno.Tests
{
    public class ScoreBuilderTests
    {
        // one error per 75 words halves the score, rounded up
        [Theory]
        [InlineData(0, 5, 100)]
        [InlineData(100, 1, 58)]
        public void DashboardScoreFallsWithErrorsPer75Words(int words, int errors, int expected)
        {
            var score = ScoreBuilder.GetDashboardScore(words, errors, errors, errors, errors, true);

            Assert.Equal(expected, score.Grammar);
            Assert.Equal(expected, score.Spelling);
            Assert.Equal(expected, score.Style);
            Assert.Equal(expected, score.Terminology);
        }
    }
}
