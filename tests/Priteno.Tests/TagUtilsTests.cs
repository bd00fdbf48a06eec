using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MelmeFen.Realtime;
using TelroRia.SDK.Model;
using Xunit;

namespace Priteno.Tests
{
    public class TagUtilsTests
    {
        [Theory]
        [InlineData(true, 4, "B")]
        [InlineData(false, 4, "A")]
        [InlineData(true, 5, "A,B")]
        [InlineData(false, 5, "A,B")]
        public void RemoveCollidedTagsKeepsTheTagMetFirstInScanDirection(bool backward, int secondStart, string expected)
        {
            var tags = new[] { new FakeTag("A", 0, 4), new FakeTag("B", secondStart, secondStart + 4) };

            var kept = TagUtils.RemoveCollidedTags(tags, backward);

            Assert.Equal(expected, string.Join(",", kept.Select(t => t.Id)));
        }

        [Theory]
        [InlineData("Grammar", "TERM_INFORMATION", false, "grammar", 2)]
        [InlineData("TERM_INFORMATION", "TERM_INFORMATION", false, "grammar", 1)]
        [InlineData("Grammar", "Grammar", true, "grammar", 2)]
        [InlineData("Grammar", "Grammar", false, "allconsistency", 2)]
        public void OverlapIsKeptForOneInformationTagOrOverlapAllowingOrConsistencyTag(
            string firstCategory, string secondCategory, bool secondAllowsOverlaps, string secondReport, int expectedCount)
        {
            var tags = new[]
            {
                new FakeTag("A", 0, 6) { Category = firstCategory },
                new FakeTag("B", 3, 9) { Category = secondCategory, AllowOverlaps = secondAllowsOverlaps, Report = secondReport },
            };

            Assert.Equal(expectedCount, TagUtils.RemoveCollidedTags(tags).Length);
        }

        [Fact]
        public void TagPriorityComparerOrdersOtherThenHeavyGrammarThenConsistencyThenInformation()
        {
            var tags = new List<IExtendedDocTag>
            {
                new FakeTag("info", 0, 1) { Category = "TERM_INFORMATION", Report = "grammar" },
                new FakeTag("consistency", 0, 1) { Report = "allconsistency" },
                new FakeTag("heavy", 0, 1) { Report = "grammarheavy" },
                new FakeTag("light", 0, 1) { Report = "grammar" },
            };

            tags.Sort(TagUtils.TagPriorityComparer);

            Assert.Equal(new[] { "light", "heavy", "consistency", "info" }, tags.Select(t => t.Id));
        }

        private class FakeTag : IExtendedDocTag
        {
            public FakeTag(string id, int start, int end)
            {
                Id = id;
                StartPos = start;
                EndPos = end;
            }

            public string Id { get; }
            public int StartPos { get; }
            public int EndPos { get; }
            public string Category { get; set; } = "Grammar";
            public string Report { get; set; } = "grammar";
            public bool AllowOverlaps { get; set; }
            public int OverlappingLevel { get; set; }

            public Color Color => Color.Red;
            public string Text => Id;
            public string Subcategory => null;
            public int EndPosInDoc => EndPos;
            public int StartPosInDoc => StartPos;
            public List<string> Suggestions => new List<string>();
            public bool Invisible => false;
            public string Hint => null;
            public string HelpId => null;
            public string HashId => null;
            public long? HelpArticleId => null;
            public List<string> Urls => null;
            public string RealtimeCategory => "Grammar";
            public Color RealtimeColor => Color.Red;
            public string RephraseContext => null;
            public string RephraseModel => null;
            public PremiumDocTagState PremiumState => default;
            public ExampleReplacement Example => null;

            public void AdjustPosition(int start, int end) => throw new System.NotSupportedException();
            public void AdjustPositionOfUnderlyingTag(int start, int end) => throw new System.NotSupportedException();
            public IExtendedDocTag CreateCopy(string text) => throw new System.NotSupportedException();
            public void SetReportAndHelpId(string report, string helpId) => throw new System.NotSupportedException();
        }
    }
}
